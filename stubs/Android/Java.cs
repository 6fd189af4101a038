// Stand-in for the Android host: Java.Lang.Object, the base of every bound Java object, and
// Java.IO.File over this machine's files.
using System;
using System.IO;
using System.Linq;
using Android.Runtime;

namespace Java.Lang
{
    public class Object : IDisposable
    {
        public Object()
        {
        }

        public Object(IntPtr handle, JniHandleOwnership transfer)
        {
            Handle = handle;
        }

        public IntPtr Handle { get; }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        private readonly string path;

        public File(string path)
        {
            this.path = path;
        }

        public static string Separator => "/";

        public string Name => Path.GetFileName(path.TrimEnd('/'));

        public string AbsolutePath => Path.GetFullPath(path);

        public bool Delete()
        {
            if (System.IO.File.Exists(path))
                System.IO.File.Delete(path);
            else if (Directory.Exists(path) && !Directory.EnumerateFileSystemEntries(path).Any())
                Directory.Delete(path);
            else
                return false;
            return true;
        }

        /// <summary>Null when the path is not a folder, as on Android.</summary>
        public File[] ListFiles()
        {
            return Directory.Exists(path) ? Directory.GetFileSystemEntries(path).Select(p => new File(p)).ToArray() : null;
        }
    }
}
