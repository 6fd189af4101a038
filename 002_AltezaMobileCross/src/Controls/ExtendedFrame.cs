/*
 * Adds swipe and touch events to a Frame, raised from outside through the public Raise methods;
 * each one passes the frame as sender with empty arguments and does nothing when no handler is
 * subscribed.
 */
using System;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Controls
{
    /// <summary>
    /// Frame whose Android renderer turns touches into swipe and touch events.
    /// </summary>
    public class ExtendedFrame : Frame
    {
        public event EventHandler SwipedLeft;
        public event EventHandler SwipedRight;
        public event EventHandler SwipedUp;
        public event EventHandler SwipedDown;
        public event EventHandler Touch;

        public void RaiseSwipedLeft() => SwipedLeft?.Invoke(this, EventArgs.Empty);

        public void RaiseSwipedRight() => SwipedRight?.Invoke(this, EventArgs.Empty);

        public void RaiseSwipedUp() => SwipedUp?.Invoke(this, EventArgs.Empty);

        public void RaiseSwipedDown() => SwipedDown?.Invoke(this, EventArgs.Empty);

        public void RaiseTouch() => Touch?.Invoke(this, EventArgs.Empty);
    }
}
