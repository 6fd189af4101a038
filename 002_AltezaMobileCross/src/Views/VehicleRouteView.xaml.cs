using Autofac;
using Microsoft.AppCenter.Analytics;
using Alteza.Mobile.Cross.Controls.Views;
using Alteza.Mobile.Cross.Helpers;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Infrastructure.AppSettings;
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    public partial class VehicleRouteView : ContentPage
    {
        VehicleRouteViewModel _context;
        public AppSettingsService AppSettings = new AppSettingsService();

        private VehicleRouteView vehiclesDailyRoute;
        private Grid grdPhone;

        public List<String> RouteMovement { get; set; }

        /// <summary>
        /// InitializeComponent builds the whole tree before BindingContext is set; every binding
        /// resolves once the view model is assigned.
        /// </summary>
        public VehicleRouteView()
        {
            InitializeComponent();

            _context = Startup.Resolve<VehicleRouteViewModel>();

            BindingContext = _context;

        }

        private void InitializeComponent()
        {
            vehiclesDailyRoute = this;
            Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.SetUseSafeArea(this, true);

            var rootGrid = new Grid();
            CompressedLayout.SetIsHeadless(rootGrid, true);

            var mainGrid = new Grid
            {
                BackgroundColor = GetResource<Color>("colorSecondary"),
                RowSpacing = 0
            };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            var detailRow = new RowDefinition();
            detailRow.SetBinding(RowDefinition.HeightProperty, "HeightGrid");
            mainGrid.RowDefinitions.Add(detailRow);

            var map = new MapView();
            Grid.SetRow(map, 0);
            map.SetBinding(BindingContextProperty, "MapView");
            mainGrid.Children.Add(map);

            var mapImageGrid = new Grid { Padding = new Thickness(0) };
            Grid.SetRow(mapImageGrid, 0);
            mapImageGrid.SetBinding(IsVisibleProperty, "MapImageVisible");
            var mapImage = new Image
            {
                HorizontalOptions = LayoutOptions.Fill,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            mapImage.SetBinding(Image.SourceProperty, "ImageSource");
            mapImageGrid.Children.Add(mapImage);
            mainGrid.Children.Add(mapImageGrid);

            grdPhone = new Grid
            {
                Margin = new Thickness(5),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(grdPhone, 0);
            grdPhone.SetBinding(IsVisibleProperty, "IsLatam");
            var callTap = new TapGestureRecognizer();
            callTap.SetBinding(TapGestureRecognizer.CommandProperty, "CallCentralCommand");
            grdPhone.GestureRecognizers.Add(callTap);
            grdPhone.Children.Add(new Image { Source = "call_phone", WidthRequest = 70 });
            mainGrid.Children.Add(grdPhone);

            var arrowGrid = new Grid { BackgroundColor = GetResource<Color>("colorSecondary") };
            Grid.SetRow(arrowGrid, 1);
            var frameTap = new TapGestureRecognizer();
            frameTap.SetBinding(TapGestureRecognizer.CommandProperty, "TapFrameCommand");
            arrowGrid.GestureRecognizers.Add(frameTap);
            AddFrameSwipes(arrowGrid);
            var arrowImage = new Image
            {
                Margin = new Thickness(0, 5, 0, 0),
                HeightRequest = 25
            };
            arrowImage.SetBinding(Image.SourceProperty, new Binding("IsVisibleDetailGrid", converter: GetResource<IValueConverter>("ArrowImageWhiteConverter")));
            arrowGrid.Children.Add(arrowImage);
            mainGrid.Children.Add(arrowGrid);

            var eventGrid = new Grid
            {
                Padding = new Thickness(20, 0, 20, 10),
                BackgroundColor = GetResource<Color>("colorSecondary")
            };
            Grid.SetRow(eventGrid, 2);
            AddFrameSwipes(eventGrid);
            var eventHeader = new Grid();
            eventHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            eventHeader.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            var eventName = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Start,
                TextColor = GetResource<Color>("colorWhiteText")
            };
            Grid.SetColumn(eventName, 0);
            eventName.SetBinding(Label.TextProperty, "DisplayName");
            eventHeader.Children.Add(eventName);
            var eventDate = new Label
            {
                FontSize = 13,
                TextColor = GetResource<Color>("colorWhiteText")
            };
            Grid.SetColumn(eventDate, 1);
            eventDate.SetBinding(Label.TextProperty, new Binding("Date", converter: GetResource<IValueConverter>("DateUserPreferencesConverter")));
            eventHeader.Children.Add(eventDate);
            var eventStack = new StackLayout();
            eventStack.SetBinding(BindingContextProperty, "Event");
            eventStack.Children.Add(eventHeader);
            eventGrid.Children.Add(eventStack);
            mainGrid.Children.Add(eventGrid);

            var detailGrid = new Grid
            {
                BackgroundColor = Color.White,
                RowSpacing = 0
            };
            Grid.SetRow(detailGrid, 3);
            detailGrid.SetBinding(BindingContextProperty, ".");
            detailGrid.SetBinding(IsVisibleProperty, "IsVisibleDetailGrid");
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var summaryGrid = new Grid
            {
                Padding = new Thickness(0, 0.8, 0, 0),
                BackgroundColor = Color.White,
                ColumnSpacing = 0.8
            };
            Grid.SetRow(summaryGrid, 0);
            summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            summaryGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            AddFrameSwipes(summaryGrid);
            summaryGrid.Children.Add(CreateSummaryCell(0, "VehicleRoute.TimeOnTrack", "MinutesToStringFormatConverter", "strRouteMovement"));
            summaryGrid.Children.Add(CreateSummaryCell(1, "VehicleRoute.Distance", "DistanceToKilometersMilesConverter", "strTotalRoute"));
            summaryGrid.Children.Add(CreateSummaryCell(2, "VehicleRoute.TimeOnParking", "MinutesToStringFormatConverter", "strRouteStop"));
            detailGrid.Children.Add(summaryGrid);

            var eventsGrid = new Grid { Padding = new Thickness(0) };
            Grid.SetRow(eventsGrid, 1);
            var eventsList = new ListView
            {
                Footer = "",
                HasUnevenRows = true,
                SeparatorColor = GetResource<Color>("colorLine")
            };
            eventsList.SetBinding(ListView.ItemsSourceProperty, "VehicleRoute.VehicleRoutesEvents");
            var templateLoader = new EventTemplateLoader { root = this };
            var eventTemplate = new DataTemplate(templateLoader.LoadDataTemplate);
            templateLoader.parentValues = new object[] { eventTemplate, eventsList, eventsGrid, detailGrid, mainGrid, rootGrid, this };
            eventsList.ItemTemplate = eventTemplate;
            eventsGrid.Children.Add(eventsList);
            detailGrid.Children.Add(eventsGrid);
            mainGrid.Children.Add(detailGrid);
            rootGrid.Children.Add(mainGrid);

            var backGrid = new Grid
            {
                Margin = new Thickness(3, 12),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Start,
                WidthRequest = 60
            };
            backGrid.SetBinding(IsVisibleProperty, "IsVisibleShare");
            var backTap = new TapGestureRecognizer();
            backTap.SetBinding(TapGestureRecognizer.CommandProperty, "GoToBackRouteCommand");
            backGrid.GestureRecognizers.Add(backTap);
            backGrid.Children.Add(new Image { Source = "arrow_back", WidthRequest = 60 });
            rootGrid.Children.Add(backGrid);

            var shareGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Start
            };
            switch (Device.RuntimePlatform)
            {
                case Device.Android:
                    shareGrid.Margin = new Thickness(13, 67, 1, 0);
                    break;
                case Device.iOS:
                    shareGrid.Margin = new Thickness(13, 64, 12, 0);
                    break;
            }
            var shareStack = new StackLayout { Spacing = 0 };
            shareStack.SetBinding(IsVisibleProperty, "IsVisibleShare");
            var shareButton = new Button
            {
                BackgroundColor = Color.Transparent,
                HeightRequest = 55,
                ImageSource = "share"
            };
            shareButton.SetBinding(Button.CommandProperty, "ShareCommand");
            shareStack.Children.Add(shareButton);
            shareGrid.Children.Add(shareStack);
            rootGrid.Children.Add(shareGrid);

            var mapLayerGrid = new Grid();
            mapLayerGrid.SetBinding(BindingContextProperty, "MapView");
            mapLayerGrid.SetBinding(IsVisibleProperty, "IsMapLayerView", BindingMode.TwoWay);
            var mapLayer = new MapLayerView();
            var hideLayerTap = new TapGestureRecognizer();
            hideLayerTap.SetBinding(TapGestureRecognizer.CommandProperty, "HideMapLayerCommand");
            mapLayer.GestureRecognizers.Add(hideLayerTap);
            mapLayerGrid.Children.Add(mapLayer);
            rootGrid.Children.Add(mapLayerGrid);

            var optionsGrid = new Grid();
            optionsGrid.SetBinding(IsVisibleProperty, "IsVisibleOptions");
            var countryLabel = new Label();
            countryLabel.SetBinding(Label.TextProperty, "OptionContext.CountryId");
            optionsGrid.Children.Add(countryLabel);
            var optionsPhone = new OptionsPhoneView();
            optionsPhone.SetBinding(BindingContextProperty, "OptionContext");
            var hideOptionsTap = new TapGestureRecognizer();
            hideOptionsTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.HideOptionsCommand", source: vehiclesDailyRoute));
            optionsPhone.GestureRecognizers.Add(hideOptionsTap);
            optionsGrid.Children.Add(optionsPhone);
            rootGrid.Children.Add(optionsGrid);

            Content = rootGrid;
        }

        /// <summary>
        /// Up and down swipes on each panel part bind by name to the current binding context, so
        /// each part must inherit the page view model.
        /// </summary>
        private static void AddFrameSwipes(View view)
        {
            var swipeUp = new SwipeGestureRecognizer { Direction = SwipeDirection.Up };
            swipeUp.SetBinding(SwipeGestureRecognizer.CommandProperty, "SwipeUpFrameCommand");
            view.GestureRecognizers.Add(swipeUp);

            var swipeDown = new SwipeGestureRecognizer { Direction = SwipeDirection.Down };
            swipeDown.SetBinding(SwipeGestureRecognizer.CommandProperty, "SwipeDownFrameCommand");
            view.GestureRecognizers.Add(swipeDown);
        }

        private static StackLayout CreateSummaryCell(int column, string valuePath, string converterKey, string captionKey)
        {
            var cell = new StackLayout
            {
                Padding = new Thickness(8),
                BackgroundColor = GetResource<Color>("colorDetail"),
                Spacing = 0
            };
            Grid.SetColumn(cell, column);

            var valueLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = GetResource<Style>("VehicleRouteBold")
            };
            // Binding path is relative to the cell's inherited context, the page view model, so
            // paths like "VehicleRoute.Distance" start there.
            valueLabel.SetBinding(Label.TextProperty, new Binding(valuePath, converter: GetResource<IValueConverter>(converterKey)));
            cell.Children.Add(valueLabel);

            var captionLabel = new Label
            {
                FontSize = 12,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Style = GetResource<Style>("VehicleRoute"),
                Text = Translate(captionKey)
            };
            cell.Children.Add(captionLabel);

            return cell;
        }

        private static T GetResource<T>(string key)
        {
            // Indexer throws KeyNotFoundException when the key is absent from application
            // resources, and the cast throws when the stored type differs from T; callers must
            // register every key before the page is built.
            return (T)Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // ProvideValue is called with a null service provider, so the extension must not
            // depend on one; the caption is resolved once, at construction, and does not follow
            // later language changes.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }

        /// <summary>
        /// Builds one row of the day's route: the segment's state, where it started and ended and
        /// how long it took. A tap hands the segment to the page's SelectCommand.
        /// </summary>
        private sealed class EventTemplateLoader
        {
            internal VehicleRouteView root;
            internal object[] parentValues;

            internal object LoadDataTemplate()
            {
                var grid = new Grid { Padding = new Thickness(15, 10), ColumnSpacing = 10 };
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var stateImage = new Image { WidthRequest = 20, VerticalOptions = LayoutOptions.Center };
                stateImage.SetBinding(Image.SourceProperty, new Binding("State", converter: (IValueConverter)FindResource("StateToListImageConverter"), converterParameter: "Route"));
                grid.Children.Add(stateImage, 0, 0);

                var addresses = new StackLayout { Spacing = 2 };
                var initialAddress = new Label { FontSize = 13, TextColor = (Color)FindResource("colorBlackText") };
                initialAddress.SetBinding(Label.TextProperty, "InitialAddress");
                addresses.Children.Add(initialAddress);
                var endAddress = new Label { FontSize = 13, TextColor = (Color)FindResource("colorDescriptionText") };
                endAddress.SetBinding(Label.TextProperty, "EndAddress");
                addresses.Children.Add(endAddress);
                grid.Children.Add(addresses, 1, 0);

                var times = new StackLayout { Spacing = 2, HorizontalOptions = LayoutOptions.End };
                var initialDate = new Label { FontSize = 12, TextColor = (Color)FindResource("colorDescriptionText") };
                initialDate.SetBinding(Label.TextProperty, new Binding("InitialDate", stringFormat: "{0:dd/MM/yyyy h:mm tt}"));
                times.Children.Add(initialDate);
                var time = new Label { FontSize = 12, FontAttributes = FontAttributes.Bold, TextColor = (Color)FindResource("colorBlackText") };
                time.SetBinding(Label.TextProperty, "Time");
                times.Children.Add(time);
                grid.Children.Add(times, 2, 0);

                var selectTap = new TapGestureRecognizer();
                selectTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.SelectCommand", source: root));
                selectTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                grid.GestureRecognizers.Add(selectTap);

                return new ViewCell { View = grid };
            }

            private object FindResource(string key)
            {
                // The nearest element that defines the key wins; the application comes last.
                foreach (var parent in parentValues)
                {
                    if (parent is VisualElement element && element.Resources != null && element.Resources.TryGetValue(key, out var value))
                        return value;
                }
                return Application.Current.Resources[key];
            }
        }
    }
}
