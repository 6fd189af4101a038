/*
 * Extends the map with bindable camera and route properties whose change callbacks act on the map.
 * A non-null CameraUpdate moves the camera, and each polyline property keeps exactly its own line
 * in Polylines by swapping the previous value for the new one.
 */
using Xamarin.Forms;
using Xamarin.Forms.GoogleMaps;

namespace Alteza.Mobile.Cross.Controls
{
    /// <summary>
    /// Map that view models drive through bindings: a new CameraUpdate moves the camera, and each
    /// of PolylineRoute and PolylineRoutePart replaces the polyline it showed before.
    /// </summary>
    public class ExtendedMap : Map
    {
        public static readonly BindableProperty CameraUpdateProperty =
            BindableProperty.Create(nameof(CameraUpdate), typeof(CameraUpdate), typeof(ExtendedMap), null,
                propertyChanged: (b, o, n) =>
                {
                    // Null is ignored, so clearing the binding leaves the camera where it is; the
                    // callback runs only when the value changes, so setting an equal value again
                    // does not move the camera.
                    if (n != null)
                    {
                        ((ExtendedMap)b).MoveCamera((CameraUpdate)n);
                    }
                });

        public static readonly BindableProperty PolylineRouteProperty =
            BindableProperty.Create(nameof(PolylineRoute), typeof(Polyline), typeof(ExtendedMap), null,
                propertyChanged: (b, o, n) => ((ExtendedMap)b).ReplacePolyline((Polyline)o, (Polyline)n));

        public static readonly BindableProperty PolylineRoutePartProperty =
            BindableProperty.Create(nameof(PolylineRoutePart), typeof(Polyline), typeof(ExtendedMap), null,
                propertyChanged: (b, o, n) => ((ExtendedMap)b).ReplacePolyline((Polyline)o, (Polyline)n));

        public CameraUpdate CameraUpdate
        {
            get { return (CameraUpdate)GetValue(CameraUpdateProperty); }
            set { SetValue(CameraUpdateProperty, value); }
        }

        public Polyline PolylineRoute
        {
            get { return (Polyline)GetValue(PolylineRouteProperty); }
            set { SetValue(PolylineRouteProperty, value); }
        }

        public Polyline PolylineRoutePart
        {
            get { return (Polyline)GetValue(PolylineRoutePartProperty); }
            set { SetValue(PolylineRoutePartProperty, value); }
        }

        /// <summary>
        /// Removes before adding, and setting a property to null only removes its old line. Each
        /// property passes its own old value, so changing one route never removes the other's line.
        /// </summary>
        void ReplacePolyline(Polyline oldPolyline, Polyline newPolyline)
        {
            if (oldPolyline != null)
            {
                Polylines.Remove(oldPolyline);
            }

            if (newPolyline != null)
            {
                Polylines.Add(newPolyline);
            }
        }
    }
}
