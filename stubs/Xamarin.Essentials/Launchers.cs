// Stand-in for Xamarin.Essentials' Browser, Launcher, PhoneDialer and Share on Android. Nothing is
// shown: each URI opened, number dialled and file shared is kept, in order, in the public list of
// its class, where the host of the stand-in reads it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum BrowserLaunchMode
    {
        SystemPreferred
    }

    public static class Browser
    {
        public static List<string> Opened { get; } = new List<string>();

        public static Task OpenAsync(string uri) => OpenAsync(uri, BrowserLaunchMode.SystemPreferred);

        public static Task OpenAsync(string uri, BrowserLaunchMode launchMode)
        {
            Launcher.Keep(Opened, uri);
            return Task.CompletedTask;
        }
    }

    public static class Launcher
    {
        public static List<string> Opened { get; } = new List<string>();

        public static Task OpenAsync(string uri)
        {
            Keep(Opened, uri);
            return Task.CompletedTask;
        }

        internal static void Keep(List<string> list, string uri)
        {
            if (string.IsNullOrWhiteSpace(uri))
                throw new ArgumentNullException(nameof(uri));
            // Throws UriFormatException for text that is not an absolute URI, as the device would.
            new Uri(uri);
            lock (list)
                list.Add(uri);
        }
    }

    public static class PhoneDialer
    {
        public static List<string> Dialled { get; } = new List<string>();

        public static void Open(string number)
        {
            if (string.IsNullOrWhiteSpace(number))
                throw new ArgumentNullException(nameof(number));
            lock (Dialled)
                Dialled.Add(number);
        }
    }

    public class ShareFile
    {
        public ShareFile(string fullPath)
        {
            FullPath = fullPath ?? throw new ArgumentNullException(nameof(fullPath));
        }

        public string FullPath { get; }

        public string FileName => Path.GetFileName(FullPath);
    }

    public class ShareFileRequest
    {
        public string Title { get; set; }

        public ShareFile File { get; set; }
    }

    public static class Share
    {
        /// <summary>The requests shared, each pointing at its own copy of the file under the cache directory.</summary>
        public static List<ShareFileRequest> Requests { get; } = new List<ShareFileRequest>();

        public static Task RequestAsync(ShareFileRequest request)
        {
            if (request?.File == null)
                throw new ArgumentNullException(nameof(request));
            // The file is copied, as the device copies it for the receiving app, so the caller may
            // delete its own file once the share returns.
            var folder = Path.Combine(FileSystem.CacheDirectory, "share", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            var copy = Path.Combine(folder, request.File.FileName);
            System.IO.File.Copy(request.File.FullPath, copy);
            lock (Requests)
                Requests.Add(new ShareFileRequest { Title = request.Title, File = new ShareFile(copy) });
            return Task.CompletedTask;
        }
    }
}
