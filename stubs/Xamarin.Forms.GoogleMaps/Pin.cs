// Stand-in for Xamarin.Forms.GoogleMaps' Pin and Polyline: what the app sets on them is kept; a tap
// on a pin comes from Map.SendPinClicked.
using System;
using System.Collections.Generic;

namespace Xamarin.Forms.GoogleMaps
{
    public class Pin : BindableObject
    {
        public static readonly BindableProperty LabelProperty = BindableProperty.Create(nameof(Label), typeof(string), typeof(Pin));

        public static readonly BindableProperty AddressProperty = BindableProperty.Create(nameof(Address), typeof(string), typeof(Pin));

        public static readonly BindableProperty PositionProperty = BindableProperty.Create(nameof(Position), typeof(Position), typeof(Pin), default(Position));

        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(BitmapDescriptor), typeof(Pin));

        public event EventHandler Clicked;

        public string Label
        {
            get => (string)GetValue(LabelProperty);
            set => SetValue(LabelProperty, value);
        }

        public string Address
        {
            get => (string)GetValue(AddressProperty);
            set => SetValue(AddressProperty, value);
        }

        public Position Position
        {
            get => (Position)GetValue(PositionProperty);
            set => SetValue(PositionProperty, value);
        }

        public BitmapDescriptor Icon
        {
            get => (BitmapDescriptor)GetValue(IconProperty);
            set => SetValue(IconProperty, value);
        }

        internal void SendTap() => Clicked?.Invoke(this, EventArgs.Empty);
    }

    public class PinClickedEventArgs : EventArgs
    {
        public PinClickedEventArgs(Pin pin)
        {
            Pin = pin;
        }

        public Pin Pin { get; }
    }

    public class Polyline
    {
        public IList<Position> Positions { get; } = new List<Position>();

        public Color StrokeColor { get; set; } = Color.Blue;

        public float StrokeWidth { get; set; } = 1f;
    }
}
