using Alteza.Mobile.Cross.Helpers;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Views
{
    public partial class VehicleView : ContentPage
    {
        /// <summary>
        /// Builds one row template. Every binding here resolves against the vehicle item except the
        /// options command, which resolves against the page.
        /// </summary>
        private ViewCell CreateVehicleCell()
        {
            var cell = new ViewCell();
            cell.Tapped += ViewCell_Tapped;

            var grid = new Grid
            {
                ColumnSpacing = 0,
                RowSpacing = 0
            };
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            // A fixed 50-unit column keeps the options area the same width whether the spinner or
            // the icon is showing, so the text column does not shift.
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(50) });

            var stateImage = new Image
            {
                Margin = new Thickness(10, 10, 10, 0),
                HeightRequest = 20,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center
            };
            // No row is set, so the state icon sits in row 0 beside the header line.
            Grid.SetColumn(stateImage, 0);
            stateImage.SetBinding(Image.SourceProperty, new Binding("State", converter: (IValueConverter)GetResource("StateToListImageConverter"), converterParameter: "List"));
            grid.Children.Add(stateImage);

            var headerGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(0, 10, 10, 5)
            };
            Grid.SetRow(headerGrid, 0);
            Grid.SetColumn(headerGrid, 1);
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var nameLabel = new Label
            {
                FontAttributes = FontAttributes.Bold,
                TextColor = (Color)GetResource("colorBlackText"),
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(nameLabel, 0);
            nameLabel.SetBinding(Label.TextProperty, new Binding("DisplayName"));
            headerGrid.Children.Add(nameLabel);

            var trafficRouteGrid = new Grid
            {
                HeightRequest = 16,
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(trafficRouteGrid, 1);
            // The route marker shows only when the StringEmptyVisibilityConverter accepts
            // TrafficRoute.StateRoute, so an empty route leaves no gap in the header.
            trafficRouteGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("TrafficRoute.StateRoute", converter: (IValueConverter)GetResource("StringEmptyVisibilityConverter")));
            headerGrid.Children.Add(trafficRouteGrid);

            var safetyRouteImage = new Image
            {
                HeightRequest = 20,
                WidthRequest = 20,
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                AutomationId = "imgIconSafetyRoute",
                Source = "ic_escudo_listadoplacas"
            };
            Grid.SetColumn(safetyRouteImage, 2);
            // The string fallbacks are converted to bool by the binding, so the shield stays
            // hidden when SafetyRoute is null or the path cannot be resolved.
            safetyRouteImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("SafetyRoute.ActiveService")
            {
                FallbackValue = "false",
                TargetNullValue = "false"
            });
            headerGrid.Children.Add(safetyRouteImage);

            grid.Children.Add(headerGrid);

            var dateLabel = new Label
            {
                FontSize = 12,
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = (Color)GetResource("colorDescriptionText"),
                VerticalOptions = LayoutOptions.End
            };
            Grid.SetRow(dateLabel, 1);
            Grid.SetColumn(dateLabel, 1);
            dateLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("WithReport"));
            // The date text goes through the user-preference converter, so the format follows the
            // user's settings and not the raw value.
            dateLabel.SetBinding(Label.TextProperty, new Binding("Date", converter: (IValueConverter)GetResource("DateUserPreferencesConverter")));
            grid.Children.Add(dateLabel);

            var addressLabel = new Label
            {
                Margin = new Thickness(0, 5, 0, 10),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                LineBreakMode = LineBreakMode.TailTruncation,
                TextColor = (Color)GetResource("colorDescriptionText")
            };
            Grid.SetRow(addressLabel, 2);
            Grid.SetColumn(addressLabel, 1);
            addressLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("WithReport"));
            addressLabel.SetBinding(Label.TextProperty, new Binding("FullAddress"));
            grid.Children.Add(addressLabel);

            var noReportLabel = new Label
            {
                Margin = new Thickness(0, 5, 0, 10),
                FontSize = Device.GetNamedSize(NamedSize.Small, typeof(Label)),
                LineBreakMode = LineBreakMode.TailTruncation,
                Text = (string)new TranslateExtension { Text = "strNoReportText" }.ProvideValue(null),
                TextColor = (Color)GetResource("colorDescriptionText")
            };
            // The no-report notice spans rows 1 and 2, the space the date and address use. This
            // relies on WithReport and WithoutReport never both being true, or the labels overlap.
            Grid.SetRow(noReportLabel, 1);
            Grid.SetRowSpan(noReportLabel, 2);
            Grid.SetColumn(noReportLabel, 1);
            noReportLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("WithoutReport"));
            grid.Children.Add(noReportLabel);

            var commandsGrid = new Grid();
            // Spanning all three rows makes the whole right-hand strip of the row the tap target,
            // not just the icon's height.
            Grid.SetRowSpan(commandsGrid, 3);
            Grid.SetColumn(commandsGrid, 2);
            // Disabling the options area while InProcess is true stops the user from starting a
            // second request for the same vehicle until the first finishes.
            commandsGrid.SetBinding(VisualElement.IsEnabledProperty, new Binding("InProcess", converter: (IValueConverter)GetResource("InvertBooleanConverter")));
            commandsGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("VisibleCommands"));

            var openListTap = new TapGestureRecognizer();
            // The cell's BindingContext is the vehicle, so the command is taken from the page
            // named "vehiclesPage", and "." passes the tapped vehicle as the parameter.
            openListTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.OpenListCommand", source: vehiclesPage));
            openListTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            commandsGrid.GestureRecognizers.Add(openListTap);

            var processIndicator = new ActivityIndicator
            {
                HeightRequest = 25,
                WidthRequest = 25,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Color = (Color)GetResource("colorSecondary")
            };
            processIndicator.SetBinding(ActivityIndicator.IsRunningProperty, new Binding("InProcess"));
            commandsGrid.Children.Add(processIndicator);

            var moreImage = new Image
            {
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Source = "vertical_more"
            };
            // The options icon and the spinner are driven by the same InProcess flag in opposite
            // senses, so exactly one of them shows in the shared cell of commandsGrid.
            moreImage.SetBinding(VisualElement.IsVisibleProperty, new Binding("InProcess", converter: (IValueConverter)GetResource("InvertBooleanConverter")));
            commandsGrid.Children.Add(moreImage);

            grid.Children.Add(commandsGrid);

            cell.View = grid;
            return cell;
        }

        private object GetResource(string key)
        {
            // Page resources take precedence over application resources. The application indexer
            // throws KeyNotFoundException when the key exists in neither dictionary.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
