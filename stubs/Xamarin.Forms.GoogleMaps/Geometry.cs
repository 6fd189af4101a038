// Stand-in for Xamarin.Forms.GoogleMaps' values: Position, CameraPosition, CameraUpdate and its
// factory, MapType, BitmapDescriptor and its factory. Plain values, nothing drawn.
using System;

namespace Xamarin.Forms.GoogleMaps
{
    public struct Position
    {
        public Position(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }

        public double Longitude { get; }
    }

    public class CameraPosition
    {
        public CameraPosition(Position target, double zoom)
        {
            Target = target;
            Zoom = zoom;
        }

        public Position Target { get; }

        public double Zoom { get; }
    }

    /// <summary>A move of the camera, to the position it holds.</summary>
    public class CameraUpdate
    {
        internal CameraUpdate(CameraPosition cameraPosition)
        {
            CameraPosition = cameraPosition;
        }

        public CameraPosition CameraPosition { get; }
    }

    public static class CameraUpdateFactory
    {
        public static CameraUpdate NewCameraPosition(CameraPosition cameraPosition)
            => new CameraUpdate(cameraPosition ?? throw new ArgumentNullException(nameof(cameraPosition)));

        public static CameraUpdate NewPositionZoom(Position position, double zoom)
            => new CameraUpdate(new CameraPosition(position, zoom));
    }

    public enum MapType
    {
        Street,
        Satellite,
        Terrain
    }

    /// <summary>A pin image, named by the image file in the app's bundle.</summary>
    public class BitmapDescriptor
    {
        internal BitmapDescriptor(string bundleName)
        {
            BundleName = bundleName;
        }

        public string BundleName { get; }
    }

    public static class BitmapDescriptorFactory
    {
        public static BitmapDescriptor FromBundle(string bundleName)
            => new BitmapDescriptor(bundleName ?? throw new ArgumentNullException(nameof(bundleName)));
    }
}
