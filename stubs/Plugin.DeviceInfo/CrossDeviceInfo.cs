// Stand-in for Xam.Plugin.DeviceInfo (CrossDeviceInfo, IDeviceInfo, Platform): the device is this
// machine, read from its machine id, DMI names, host name and OS version. No type here is named
// DeviceInfo, so Xamarin.Essentials.DeviceInfo stays unambiguous next to `using Plugin.DeviceInfo`.
using System;
using System.IO;
using Plugin.DeviceInfo.Abstractions;

namespace Plugin.DeviceInfo
{
    public static class CrossDeviceInfo
    {
        public static IDeviceInfo Current { get; } = new DeviceInfoImplementation();
    }

    public class DeviceInfoImplementation : IDeviceInfo
    {
        public string Id { get; } = Read("/etc/machine-id", Environment.MachineName);

        public string Model { get; } = Read("/sys/class/dmi/id/product_name", "Unknown");

        public string Manufacturer { get; } = Read("/sys/class/dmi/id/sys_vendor", "Unknown");

        public string DeviceName { get; } = Environment.MachineName;

        public string Version { get; } = Environment.OSVersion.Version.ToString();

        /// <summary>The app runs on the Android host (here its stand-in).</summary>
        public Platform Platform => Platform.Android;

        private static string Read(string path, string fallback)
        {
            try
            {
                var text = File.Exists(path) ? File.ReadAllText(path).Trim() : string.Empty;
                return text.Length > 0 ? text : fallback;
            }
            catch (Exception)
            {
                return fallback;
            }
        }
    }
}

namespace Plugin.DeviceInfo.Abstractions
{
    public interface IDeviceInfo
    {
        string Id { get; }

        string Model { get; }

        string Manufacturer { get; }

        string DeviceName { get; }

        string Version { get; }

        Platform Platform { get; }
    }

    public enum Platform
    {
        Unknown,
        Android
    }
}
