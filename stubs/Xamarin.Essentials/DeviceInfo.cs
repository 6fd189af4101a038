// Stand-in for Xamarin.Essentials' DeviceInfo and AppInfo on Android. The device is this machine:
// its host name, DMI vendor and product names and OS version, or the stand-in's own names where the
// machine has none. The app's version is the version of the program that hosts it.
using System;
using System.IO;
using System.Reflection;

namespace Xamarin.Essentials
{
    public readonly struct DevicePlatform
    {
        readonly string name;

        DevicePlatform(string name) => this.name = name;

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");

        public override string ToString() => name ?? string.Empty;
    }

    public readonly struct DeviceIdiom
    {
        readonly string name;

        DeviceIdiom(string name) => this.name = name;

        public static DeviceIdiom Phone { get; } = new DeviceIdiom("Phone");

        public override string ToString() => name ?? string.Empty;
    }

    public static class DeviceInfo
    {
        public static string Model { get; } = Read("/sys/class/dmi/id/product_name", "Essentials stand-in");

        public static string Manufacturer { get; } = Read("/sys/class/dmi/id/sys_vendor", "Essentials stand-in");

        public static string Name { get; } = Environment.MachineName;

        public static string VersionString { get; } = Environment.OSVersion.Version.ToString();

        public static DevicePlatform Platform => DevicePlatform.Android;

        public static DeviceIdiom Idiom => DeviceIdiom.Phone;

        static string Read(string path, string fallback)
        {
            try
            {
                var text = File.Exists(path) ? File.ReadAllText(path).Trim() : null;
                return string.IsNullOrEmpty(text) ? fallback : text;
            }
            catch (Exception)
            {
                return fallback;
            }
        }
    }

    public static class AppInfo
    {
        static readonly Version version = (Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly).GetName().Version ?? new Version(1, 0, 0, 0);

        /// <summary>The host program's version, major.minor.build (Android's version name).</summary>
        public static string VersionString => version.ToString(3);

        /// <summary>The host program's revision number (Android's version code).</summary>
        public static string BuildString => Math.Max(version.Revision, 0).ToString();
    }
}
