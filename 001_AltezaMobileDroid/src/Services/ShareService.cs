/*
 * Shares an image through the system share sheet after a permission check. The bytes are decoded
 * into a bitmap and re-encoded as PNG into a file in the public Downloads directory, named after
 * the current tick count. That file is then handed to Xamarin.Essentials Share. Without
 * permission, nothing is written and the activity's permission-result handler is called instead.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Android.Content.PM;
using Android.Graphics;
using Android.OS;
using Java.IO;
using Alteza.Mobile.Cross.Helpers;
using Alteza.Mobile.Cross.Services.Share;
using Xamarin.Essentials;
using File = Java.IO.File;

namespace Alteza.Mobile.Droid.Services
{
    public class ShareService : IShareService
    {
        #region ShareImage
        public async Task ShareImage(string title, string message, byte[] image)
        {
            var permissionsResult = await PermissionHelper.ConfiguratePermissions();
            if (permissionsResult)
            {
                // image has to be non-null, since its Length is read. Bytes that do not decode
                // give a null bitmap.
                var bitmap = BitmapFactory.DecodeByteArray(image, 0, image.Length);
                // TickCount counts milliseconds since system start, so calls made in different
                // milliseconds get different file names.
                var downloadsDirectory = Android.OS.Environment.GetExternalStoragePublicDirectory(Android.OS.Environment.DirectoryDownloads + File.Separator + $"{System.Environment.TickCount}.png");
                using (var os = new FileStream(downloadsDirectory.AbsolutePath, FileMode.Create))
                {
                    bitmap.Compress(Bitmap.CompressFormat.Png, 90, os);
                }
                string sharedInternalPath = System.IO.Path.Combine(FileSystem.CacheDirectory, downloadsDirectory.AbsolutePath);
                var shareFile = new ShareFileRequest
                {
                    Title = title,
                    File = new ShareFile(sharedInternalPath)
                };
                await Xamarin.Essentials.Share.RequestAsync(shareFile);
            }
            else
            {
                // Passes request code 1 with the write-external-storage permission.
                MainActivity.ActivityContext.OnRequestPermissionsResult(1, new string[] { Android.Manifest.Permission.WriteExternalStorage }, new Permission[2]);
            }
        }
        #endregion
    }
}
