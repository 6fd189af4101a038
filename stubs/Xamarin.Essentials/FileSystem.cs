// Stand-in for Xamarin.Essentials' FileSystem on Android: the app's data and cache folders are real
// folders of this machine, under the user's local application data and temp folders, named after
// the host program.
using System;
using System.IO;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        static readonly string appName = (Assembly.GetEntryAssembly() ?? typeof(FileSystem).Assembly).GetName().Name;

        public static string AppDataDirectory => Folder(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "files");

        public static string CacheDirectory => Folder(Path.GetTempPath(), "cache");

        static string Folder(string root, string name)
        {
            if (string.IsNullOrEmpty(root))
                root = Path.GetTempPath();
            var path = Path.Combine(root, appName, name);
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
