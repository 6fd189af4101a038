// Stand-in for Xamarin.Forms.GoogleMaps' Map: a view that keeps its pins (built from ItemsSource
// through ItemTemplate), polylines, camera, map type and traffic flag, and draws nothing. The host
// of the stand-in taps a pin with SendPinClicked; a snapshot is a blank PNG of the view's size.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace Xamarin.Forms.GoogleMaps
{
    public class Map : View
    {
        public static readonly BindableProperty MapTypeProperty = BindableProperty.Create(nameof(MapType), typeof(MapType), typeof(Map), MapType.Street);

        public static readonly BindableProperty IsTrafficEnabledProperty = BindableProperty.Create(nameof(IsTrafficEnabled), typeof(bool), typeof(Map), false);

        public static readonly BindableProperty CameraPositionProperty = BindableProperty.Create(nameof(CameraPosition), typeof(CameraPosition), typeof(Map),
            new CameraPosition(new Position(0, 0), 0));

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(Map),
            propertyChanged: (b, o, n) => ((Map)b).OnItemsSourceChanged((IEnumerable)o, (IEnumerable)n));

        public static readonly BindableProperty ItemTemplateProperty = BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(Map),
            propertyChanged: (b, o, n) => ((Map)b).CreatePins());

        public event EventHandler<PinClickedEventArgs> PinClicked;

        public IList<Pin> Pins { get; } = new ObservableCollection<Pin>();

        public IList<Polyline> Polylines { get; } = new ObservableCollection<Polyline>();

        public MapType MapType
        {
            get => (MapType)GetValue(MapTypeProperty);
            set => SetValue(MapTypeProperty, value);
        }

        public bool IsTrafficEnabled
        {
            get => (bool)GetValue(IsTrafficEnabledProperty);
            set => SetValue(IsTrafficEnabledProperty, value);
        }

        public CameraPosition CameraPosition
        {
            get => (CameraPosition)GetValue(CameraPositionProperty);
            set => SetValue(CameraPositionProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public DataTemplate ItemTemplate
        {
            get => (DataTemplate)GetValue(ItemTemplateProperty);
            set => SetValue(ItemTemplateProperty, value);
        }

        public void MoveCamera(CameraUpdate cameraUpdate)
        {
            // The camera position changes at once here and nothing is drawn, whereas the library's
            // Map passes the update to the native map view, which moves the camera itself.
            CameraPosition = (cameraUpdate ?? throw new ArgumentNullException(nameof(cameraUpdate))).CameraPosition;
        }

        public Task AnimateCamera(CameraUpdate cameraUpdate)
        {
            // In the library the camera is animated on the native map before the returned task
            // completes; this stub does the same immediate move as MoveCamera and returns a task
            // that has already completed.
            MoveCamera(cameraUpdate);
            return Task.CompletedTask;
        }

        /// <summary>Taps the pin: raises its Clicked event, then the map's PinClicked.</summary>
        public void SendPinClicked(Pin pin)
        {
            pin.SendTap();
            PinClicked?.Invoke(this, new PinClickedEventArgs(pin));
        }

        public Task<Stream> TakeSnapshot()
        {
            // The library captures the rendered map as an image, but this stub draws nothing. It
            // returns a blank white PNG the size of the view, rounded to whole pixels and at least
            // one pixel on each side, so a view not yet laid out still gives a 1×1 image.
            int width = Math.Max(1, (int)Math.Round(Width)), height = Math.Max(1, (int)Math.Round(Height));
            return Task.FromResult<Stream>(new MemoryStream(BlankPng(width, height)));
        }

        void OnItemsSourceChanged(IEnumerable oldSource, IEnumerable newSource)
        {
            if (oldSource is INotifyCollectionChanged oldObservable)
                oldObservable.CollectionChanged -= OnItemsChanged;
            if (newSource is INotifyCollectionChanged newObservable)
                newObservable.CollectionChanged += OnItemsChanged;
            CreatePins();
        }

        void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => CreatePins();

        /// <summary>One pin per item: the template's pin bound to the item, or the item itself when it is a pin.</summary>
        void CreatePins()
        {
            Pins.Clear();
            if (ItemsSource == null)
                return;
            foreach (var item in ItemsSource)
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                if (template?.CreateContent() is Pin pin)
                {
                    pin.BindingContext = item;
                    Pins.Add(pin);
                }
                else if (item is Pin itemPin)
                {
                    Pins.Add(itemPin);
                }
            }
        }

        /// <summary>A white PNG image (8-bit RGB, no filter) of the given size.</summary>
        static byte[] BlankPng(int width, int height)
        {
            var png = new MemoryStream();
            png.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 }, 0, 8);
            var header = new MemoryStream();
            WriteInt(header, width);
            WriteInt(header, height);
            header.Write(new byte[] { 8, 2, 0, 0, 0 }, 0, 5);
            WriteChunk(png, "IHDR", header.ToArray());

            var row = new byte[1 + width * 3];
            for (int i = 1; i < row.Length; i++)
                row[i] = 255;
            var data = new MemoryStream();
            data.WriteByte(0x78);
            data.WriteByte(0x9C);
            using (var deflate = new DeflateStream(data, CompressionLevel.Optimal, true))
            {
                for (int y = 0; y < height; y++)
                    deflate.Write(row, 0, row.Length);
            }
            uint a = 1, b = 0;
            for (int y = 0; y < height; y++)
            {
                foreach (var value in row)
                {
                    a = (a + value) % 65521;
                    b = (b + a) % 65521;
                }
            }
            WriteInt(data, (int)((b << 16) | a));
            WriteChunk(png, "IDAT", data.ToArray());
            WriteChunk(png, "IEND", new byte[0]);
            return png.ToArray();
        }

        static void WriteChunk(Stream stream, string type, byte[] data)
        {
            WriteInt(stream, data.Length);
            var body = new byte[4 + data.Length];
            for (int i = 0; i < 4; i++)
                body[i] = (byte)type[i];
            Buffer.BlockCopy(data, 0, body, 4, data.Length);
            stream.Write(body, 0, body.Length);
            uint crc = 0xFFFFFFFF;
            foreach (var value in body)
            {
                crc ^= value;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
            }
            WriteInt(stream, (int)~crc);
        }

        static void WriteInt(Stream stream, int value)
        {
            stream.WriteByte((byte)(value >> 24));
            stream.WriteByte((byte)(value >> 16));
            stream.WriteByte((byte)(value >> 8));
            stream.WriteByte((byte)value);
        }
    }
}
