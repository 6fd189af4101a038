/*
 * Captures the current activity window as PNG bytes by drawing its root view into an ARGB_8888
 * bitmap of the same size. The work runs synchronously, and the result is returned in an already
 * completed task.
 */
using System.IO;
using Android.Graphics;
using Android.Views;
using Alteza.Mobile.Cross.Services.Share;
using System.Threading.Tasks;

namespace Alteza.Mobile.Droid.Services
{
    public class ScreenShotService : IScreenShotService
    {
        #region CaptureScreen
        public Task<byte[]> CaptureScreen()
        {
            byte[] value = null;
            var view = MainActivity.ActivityContext.Window.DecorView.RootView;
            using (Bitmap bitmap = Bitmap.CreateBitmap(view.Width, view.Height, Bitmap.Config.Argb8888))
            {
                Canvas canvas = new Canvas(bitmap);
                view.Draw(canvas);
                using (var stream = new MemoryStream())
                {
                    // PNG is lossless, so the quality argument has no effect. If the view has zero
                    // width or height, CreateBitmap throws before this point.
                    bitmap.Compress(Bitmap.CompressFormat.Png, 90, stream);
                    value = stream.ToArray();
                }
            }
            return Task.FromResult(value);
        }
        #endregion
    }
}
