// Stand-in for the Android host: Android.Content (Context, Intent, shared preferences),
// Android.Content.PM and Android.Content.Res. The app's files and preferences are real files of this
// machine under the user's local application data, in a folder named after the host program; the
// activities the app starts are kept in Instrumentation.StartedActivities.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Android.App;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
        private static readonly string appName = (Assembly.GetEntryAssembly() ?? typeof(Context).Assembly).GetName().Name;

        public Context()
        {
        }

        protected Context(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Java.IO.File FilesDir => new Java.IO.File(DataDirectory("files"));

        public PackageManager PackageManager { get; } = new PackageManager();

        public ContentResolver ContentResolver { get; } = new ContentResolver();

        public Resources Resources => Resources.System;

        public ISharedPreferences GetSharedPreferences(string name, FileCreationMode mode)
        {
            return new SharedPreferences(Path.Combine(DataDirectory("shared_prefs"), name + ".xml"));
        }

        public virtual void StartActivity(Intent intent)
        {
            Instrumentation.Start(intent);
        }

        internal static string DataDirectory(string name)
        {
            var root = System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData);
            var path = Path.Combine(string.IsNullOrEmpty(root) ? Path.GetTempPath() : root, appName, name);
            Directory.CreateDirectory(path);
            return path;
        }
    }

    public class ContextWrapper : Context
    {
        public ContextWrapper()
        {
        }

        protected ContextWrapper(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class ContentResolver
    {
    }

    [Flags]
    public enum ActivityFlags
    {
        SingleTop = 0x20000000,
        FromBackground = 0x00000004
    }

    public enum FileCreationMode
    {
        Private = 0
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionDial = "android.intent.action.DIAL";
        public const string ActionView = "android.intent.action.VIEW";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        public string Action { get; }

        public Android.Net.Uri Data { get; }

        /// <summary>Null until an extra is put, as on Android.</summary>
        public Bundle Extras { get; private set; }

        public Intent PutExtra(string name, string value)
        {
            (Extras ?? (Extras = new Bundle())).PutString(name, value);
            return this;
        }

        public override string ToString() => $"Intent {{ act={Action} dat={Data} }}";
    }

    public interface ISharedPreferences
    {
        bool Contains(string key);

        ISharedPreferencesEditor Edit();
    }

    public interface ISharedPreferencesEditor
    {
        ISharedPreferencesEditor PutBoolean(string key, bool value);

        void Apply();
    }

    /// <summary>A preferences file in Android's own format: a map of typed entries.</summary>
    internal sealed class SharedPreferences : ISharedPreferences, ISharedPreferencesEditor
    {
        private readonly string path;
        private readonly Dictionary<string, bool> pending = new Dictionary<string, bool>();

        public SharedPreferences(string path)
        {
            this.path = path;
        }

        public bool Contains(string key) => Load().Elements().Any(e => (string)e.Attribute("name") == key);

        public ISharedPreferencesEditor Edit() => this;

        public ISharedPreferencesEditor PutBoolean(string key, bool value)
        {
            pending[key] = value;
            return this;
        }

        public void Apply()
        {
            var map = Load();
            foreach (var entry in pending)
            {
                map.Elements().Where(e => (string)e.Attribute("name") == entry.Key).Remove();
                map.Add(new XElement("boolean", new XAttribute("name", entry.Key), new XAttribute("value", entry.Value ? "true" : "false")));
            }
            pending.Clear();
            map.Save(path);
        }

        private XElement Load() => File.Exists(path) ? XElement.Load(path) : new XElement("map");
    }
}

namespace Android.Content.PM
{
    [Flags]
    public enum ConfigChanges
    {
        Orientation = 0x80,
        ScreenSize = 0x400
    }

    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public ResolveInfo(string activity)
        {
            Activity = activity;
        }

        public string Activity { get; }
    }

    /// <summary>The stand-in device has the system's dialer, browser, maps and settings activities,
    /// and no service that handles an intent.</summary>
    public class PackageManager : Java.Lang.Object
    {
        private static readonly string[] systemActions =
        {
            Intent.ActionDial, Intent.ActionView, Android.Provider.Settings.ActionApplicationSettings, Android.Provider.Settings.ActionLocationSourceSettings
        };

        public IList<ResolveInfo> QueryIntentActivities(Intent intent, int flags)
        {
            return systemActions.Contains(intent.Action) ? new List<ResolveInfo> { new ResolveInfo(intent.Action) } : new List<ResolveInfo>();
        }

        public IList<ResolveInfo> QueryIntentServices(Intent intent, int flags) => new List<ResolveInfo>();
    }
}

namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
        private ColorStateList(int color)
        {
            DefaultColor = color;
        }

        public int DefaultColor { get; }

        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(color.ToArgb());
    }

    /// <summary>
    /// Resource ids and names. The app's ids are the int fields of its generated Resource class
    /// (a class named Resource with nested Id, Layout, Drawable... classes, found by reflection in the
    /// loaded assemblies); names the class doesn't hold get new ids. Layout files are read from
    /// Directory/layout, by default the Resources folder beside the host program.
    /// </summary>
    public class Resources : Java.Lang.Object
    {
        private static readonly Dictionary<string, int> ids = new Dictionary<string, int>();
        private static readonly Dictionary<Assembly, Type> resourceClasses = new Dictionary<Assembly, Type>();
        private static int nextId = 0x7f0f0000;

        static Resources()
        {
            Name(Android.Resource.Id.Content, "android:id/content");
            Name(0x01020326, "android:id/search_close_btn");
            Name(0x01020327, "android:id/search_src_text");
        }

        public static Resources System { get; } = new Resources();

        public static string Directory { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>"package:type/name", or "type/name" with defType; 0 when there is no such resource.</summary>
        public int GetIdentifier(string name, string defType, string defPackage)
        {
            if (name.IndexOf('/') < 0 && defType != null)
                name = defType + "/" + name;
            lock (ids)
            {
                if (name.StartsWith("android:"))
                    return ids.TryGetValue(name, out var id) ? id : 0;
                name = name.Substring(name.IndexOf(':') + 1);
                var slash = name.IndexOf('/');
                return slash < 0 ? 0 : AppId(name.Substring(0, slash), name.Substring(slash + 1), false);
            }
        }

        /// <summary>The id of an app resource, made when the generated class doesn't hold it.</summary>
        internal static int AppId(string type, string name, bool create)
        {
            lock (ids)
            {
                var key = type + "/" + name;
                if (ids.TryGetValue(key, out var id))
                    return id;
                var field = GeneratedClasses(type).Select(c => c.GetField(name, BindingFlags.Public | BindingFlags.Static)).FirstOrDefault(f => f != null);
                if (field == null && !create)
                    return 0;
                Name(field != null ? (int)field.GetValue(null) : nextId++, key);
                return ids[key];
            }
        }

        /// <summary>The path of a layout file: layout/NAME.xml (or .axml) under Directory, any case.</summary>
        internal static string LayoutPath(int id)
        {
            var name = GeneratedClasses("layout").SelectMany(c => c.GetFields(BindingFlags.Public | BindingFlags.Static))
                .FirstOrDefault(f => f.FieldType == typeof(int) && (int)f.GetValue(null) == id)?.Name;
            var folder = Path.Combine(Directory, "layout");
            var file = name == null || !global::System.IO.Directory.Exists(folder) ? null : global::System.IO.Directory.GetFiles(folder)
                .FirstOrDefault(f => string.Equals(Path.GetFileNameWithoutExtension(f), name, StringComparison.OrdinalIgnoreCase));
            return file ?? throw new NotFoundException($"Resource ID #0x{id:x} ({name ?? "no layout"}) has no file under {folder}");
        }

        private static void Name(int id, string name)
        {
            ids[name] = id;
        }

        private static IEnumerable<Type> GeneratedClasses(string type)
        {
            lock (resourceClasses)
            {
                foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
                {
                    if (!resourceClasses.ContainsKey(assembly))
                        resourceClasses[assembly] = assembly == typeof(Resources).Assembly || assembly.IsDynamic ? null : ResourceClass(assembly);
                }
                return resourceClasses.Values.Where(c => c != null)
                    .Select(c => c.GetNestedType(type, BindingFlags.Public | BindingFlags.IgnoreCase)).Where(c => c != null).ToList();
            }
        }

        private static Type ResourceClass(Assembly assembly)
        {
            try
            {
                return assembly.GetTypes().FirstOrDefault(t => t.Name == "Resource" && t.GetNestedTypes().Any(n => n.Name == "Id" || n.Name == "Layout"));
            }
            catch (ReflectionTypeLoadException)
            {
                return null;
            }
        }

        public class NotFoundException : Exception
        {
            public NotFoundException(string message) : base(message)
            {
            }
        }
    }
}
