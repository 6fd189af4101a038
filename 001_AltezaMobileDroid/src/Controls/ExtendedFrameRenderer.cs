/*
 * Turns touches on an ExtendedFrame into tap and four-way swipe events. The finger-down position
 * is stored in X1/Y1, and on finger-up the distance to X2/Y2 is measured against the system touch
 * slop. Small moves raise a tap; larger ones raise a swipe along the dominant axis. SwipeableImage
 * holds the element the events are raised on and is set in OnElementChanged.
 */
using Android.Views;
using Alteza.Mobile.Cross.Controls;
using Alteza.Mobile.Droid;
using Alteza.Mobile.Droid.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;


[assembly: Xamarin.Forms.ExportRenderer(typeof(ExtendedFrame), typeof(ExtendedFrameRenderer))]
namespace Alteza.Mobile.Droid.Controls
{
    public class ExtendedFrameRenderer : FrameRenderer
    {
        #region Constructor
        public ExtendedFrameRenderer() : base(MainActivity.ActivityContext) { }
        #endregion

        #region Properties
        public ExtendedFrame SwipeableImage { get; set; }
        public float X1 { get; set; }
        public float X2 { get; set; }
        public float Y1 { get; set; }
        public float Y2 { get; set; }
        #endregion

        public override bool OnTouchEvent(MotionEvent e)
        {
            if (e.ActionMasked == MotionEventActions.Down)
            {
                X1 = e.GetX();
                Y1 = e.GetY();
                // Returning true for the down event claims the gesture, so the matching up event
                // is delivered to this view.
                return true;
            }
            else if (e.ActionMasked == MotionEventActions.Up)
            {
                X2 = e.GetX();
                Y2 = e.GetY();
                float valueX = X1 - X2, valueY =  Y1 - Y2;
                float absValX = System.Math.Abs(valueX), absValY = System.Math.Abs(valueY);

                // Example with a slop of 8: down at (100, 50) and up at (40, 60) gives absValX 60
                // and absValY 10. That is a horizontal swipe, and X1 > X2 makes it a left swipe.
                // Down at (100, 50) and up at (104, 53) stays within 8 on both axes and raises a
                // tap.
                int touchSlop = ViewConfiguration.Get(Context).ScaledTouchSlop;
                if (absValX <= touchSlop && absValY <= touchSlop)
                {
                    SwipeableImage.RaiseTouch();
                }
                else if (absValX > absValY)
                {
                    if (X1 > X2)
                    {
                        SwipeableImage.RaiseSwipedLeft();
                    }
                    else
                    {
                        SwipeableImage.RaiseSwipedRight();
                    }
                }
                else
                {
                    if (Y1 > Y2)
                    {
                        SwipeableImage.RaiseSwipedUp();
                    }
                    else if(Y1 == Y2)
                    {
                        SwipeableImage.RaiseTouch();
                    }
                    else
                    {
                        SwipeableImage.RaiseSwipedDown();
                    }
                }
            }
            return base.OnTouchEvent(e);
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Frame> e)
        {
            base.OnElementChanged(e);
            SwipeableImage = (ExtendedFrame)e.NewElement;
        }
    }
}
