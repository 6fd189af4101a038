// Stand-in for Xamarin.Forms' Android platform: Forms.Init, ExportRendererAttribute and the platform
// services that Xamarin.Forms runs on (Device.PlatformServices over the main looper, Device.Info, the
// system resources, Application.Properties kept in a file of the app's data).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.OS;
using Xamarin.Forms.Internals;
using AIntent = Android.Content.Intent;
using AUri = Android.Net.Uri;
using Bundle = Android.OS.Bundle;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target)
        {
        }
    }

    public static class Forms
    {
        public static bool IsInitialized { get; private set; }

        public static Context Context { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
            Context = activity;
            if (IsInitialized)
                return;
            Device.PlatformServices = new AndroidPlatformServices();
            Device.Info = new AndroidDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, Deserializer>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute) });
            IsInitialized = true;
        }

        internal static string StoreDirectory
        {
            get
            {
                var path = Path.Combine(Context.FilesDir.AbsolutePath, ".config", ".isolated-storage");
                Directory.CreateDirectory(path);
                return path;
            }
        }
    }

    internal sealed class AndroidPlatformServices : IPlatformServices
    {
        private static readonly HttpClient http = new HttpClient();

        public bool IsInvokeRequired => !Looper.MainLooper.IsCurrentThread;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Looper.MainLooper.Post(action);

        public Ticker CreateTicker() => new LooperTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                case NamedSize.Body: return 16;
                case NamedSize.Header: return 96;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 16;
                case NamedSize.Caption: return 12;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public async Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            var response = await http.GetAsync(uri, cancellationToken).ConfigureAwait(false);
            return response.IsSuccessStatusCode ? await response.Content.ReadAsStreamAsync().ConfigureAwait(false) : null;
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new IsolatedStorageFile(Forms.StoreDirectory);

        public void OpenUriAction(Uri uri) => Forms.Context.StartActivity(new AIntent(AIntent.ActionView, AUri.Parse(uri.OriginalString)));

        /// <summary>Runs the callback on the main looper after each interval, until it returns false.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            void Schedule() => Looper.MainLooper.PostDelayed(() =>
            {
                if (callback())
                    Schedule();
            }, (long)interval.TotalMilliseconds);
            Schedule();
        }

        public void QuitApplication() => (Forms.Context as Android.App.Activity)?.Finish();

        /// <summary>Nothing is measured: a native view asks for at most 100 x 40.</summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest(new Size(Math.Min(widthConstraint, 100), Math.Min(heightConstraint, 40)));
        }
    }

    /// <summary>Sends the animation ticks (about 60 a second) on the main looper while enabled.</summary>
    internal sealed class LooperTicker : Ticker
    {
        private Timer timer;
        private int queued;

        protected override void EnableTimer()
        {
            timer = timer ?? new Timer(_ =>
            {
                if (Interlocked.Exchange(ref queued, 1) == 0)
                    Looper.MainLooper.Post(() =>
                    {
                        queued = 0;
                        SendSignals();
                    });
            }, null, 16, 16);
        }

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    /// <summary>The stand-in device's screen: 1080 x 1920 pixels at 3 pixels a unit.</summary>
    internal sealed class AndroidDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    internal sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>Application.Properties, kept in the app's isolated storage.</summary>
    internal sealed class Deserializer : IDeserializer
    {
        private static readonly DataContractSerializer serializer = new DataContractSerializer(typeof(Dictionary<string, object>));

        private static string FilePath => Path.Combine(Forms.StoreDirectory, "PropertyStore.forms");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            if (!File.Exists(FilePath))
                return Task.FromResult<IDictionary<string, object>>(new Dictionary<string, object>());
            using (var stream = File.OpenRead(FilePath))
                return Task.FromResult((IDictionary<string, object>)serializer.ReadObject(stream));
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            var temp = FilePath + ".tmp";
            using (var stream = File.Create(temp))
                serializer.WriteObject(stream, new Dictionary<string, object>(properties));
            File.Copy(temp, FilePath, true);
            File.Delete(temp);
            return Task.CompletedTask;
        }
    }

    /// <summary>Isolated storage over a folder of the app's data.</summary>
    internal sealed class IsolatedStorageFile : IIsolatedStorageFile
    {
        private readonly string root;

        public IsolatedStorageFile(string root)
        {
            this.root = root;
        }

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Path.Combine(root, path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Path.Combine(root, path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Path.Combine(root, path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Path.Combine(root, path))));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(new FileStream(Path.Combine(root, path), mode, access, share));
        }
    }
}
