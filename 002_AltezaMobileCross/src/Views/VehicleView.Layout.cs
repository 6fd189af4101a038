/*
 * Builds the vehicle page in code. A search bar sits above a grid that holds a suspension notice,
 * two empty-state panels and a pull-to-refresh vehicle list, with a call button and an options
 * overlay layered over it. Each panel's visibility and each command come from bindings to the
 * page's binding context.
 */
using System;
using FFImageLoading.Forms;
using Alteza.Mobile.Cross.Behavior;
using Alteza.Mobile.Cross.Controls.Views;
using Alteza.Mobile.Cross.Helpers;
using Alteza.Mobile.Cross.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    public partial class VehicleView : ContentPage
    {
        int columns;
        VehicleView vehiclesPage;
        Grid grd_without_vehicles;
        ListView lstVehicles;
        Grid grdPhone;

        private void InitializeComponent()
        {
            vehiclesPage = this;
            SetValue(Xamarin.Forms.PlatformConfiguration.iOSSpecific.Page.UseSafeAreaProperty, true);
            BackgroundColor = GetResource<Color>("colorBackground");

            var mainGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            mainGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var searchContainer = new StackLayout { BackgroundColor = GetResource<Color>("colorBlueAlteza") };
            Grid.SetRow(searchContainer, 0);
            searchContainer.Children.Add(new SearchBarView());
            mainGrid.Children.Add(searchContainer);

            var contentGrid = new Grid { ColumnSpacing = 0, RowSpacing = 0 };
            Grid.SetRow(contentGrid, 1);
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contentGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var warningContainer = new StackLayout();
            Grid.SetRow(warningContainer, 0);
            warningContainer.SetBinding(VisualElement.IsVisibleProperty, "ShowWarning");
            warningContainer.Children.Add(new SuspensionNoticeView());
            contentGrid.Children.Add(warningContainer);

            var emptyStatesGrid = new Grid();
            Grid.SetRow(emptyStatesGrid, 1);

            var withoutResultsGrid = new Grid
            {
                Margin = new Thickness(0, 100, 0, 0),
                Padding = new Thickness(50, 0),
                VerticalOptions = LayoutOptions.CenterAndExpand
            };
            withoutResultsGrid.SetBinding(VisualElement.IsVisibleProperty, "NotFound");
            withoutResultsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            withoutResultsGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var withoutResultsImage = new Image
            {
                HeightRequest = 180,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Source = "without_results",
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 180
            };
            Grid.SetRow(withoutResultsImage, 0);
            withoutResultsGrid.Children.Add(withoutResultsImage);

            var withoutResultsTexts = new StackLayout { Margin = new Thickness(0, 20, 0, 0) };
            Grid.SetRow(withoutResultsTexts, 1);
            withoutResultsTexts.Children.Add(new Label
            {
                FontSize = 17,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate("strWithOutResultsTitle"),
                TextColor = GetResource<Color>("colorPrimary")
            });
            withoutResultsTexts.Children.Add(new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate("strWithOutResultsDescription"),
                TextColor = GetResource<Color>("colorBlackText")
            });
            var cleanFilterButton = new Button
            {
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Style = GetResource<Style>("SecondaryButton"),
                Text = Translate("strCleanFilter")
            };
            cleanFilterButton.SetBinding(Button.CommandProperty, "ClearFilterCommand");
            withoutResultsTexts.Children.Add(cleanFilterButton);
            withoutResultsGrid.Children.Add(withoutResultsTexts);
            emptyStatesGrid.Children.Add(withoutResultsGrid);

            grd_without_vehicles = new Grid { RowSpacing = 15 };
            grd_without_vehicles.SetBinding(VisualElement.IsVisibleProperty,
                new Binding("HasVehicles", converter: GetResource<IValueConverter>("InvertBooleanConverter")));
            grd_without_vehicles.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            grd_without_vehicles.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grd_without_vehicles.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grd_without_vehicles.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            grd_without_vehicles.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });

            var withoutVehiclesImage = new Image
            {
                HeightRequest = 180,
                HorizontalOptions = LayoutOptions.Center,
                Source = "without_vehicles",
                VerticalOptions = LayoutOptions.End,
                WidthRequest = 180
            };
            Grid.SetRow(withoutVehiclesImage, 0);
            grd_without_vehicles.Children.Add(withoutVehiclesImage);

            var withoutVehiclesTitle = new Label
            {
                FontSize = 17,
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate("strWithOutVehiclesTitle"),
                TextColor = GetResource<Color>("colorPrimary")
            };
            Grid.SetRow(withoutVehiclesTitle, 1);
            grd_without_vehicles.Children.Add(withoutVehiclesTitle);

            var withoutVehiclesDescription = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = Translate("strWithOutVehiclesDescription"),
                TextColor = GetResource<Color>("colorBlackText")
            };
            Grid.SetRow(withoutVehiclesDescription, 2);
            grd_without_vehicles.Children.Add(withoutVehiclesDescription);

            var webSiteLabel = new Label
            {
                HorizontalOptions = LayoutOptions.Center,
                HorizontalTextAlignment = TextAlignment.Center,
                Text = "www.vendor.example",
                TextColor = GetResource<Color>("colorSecondary")
            };
            Grid.SetRow(webSiteLabel, 3);
            grd_without_vehicles.Children.Add(webSiteLabel);
            emptyStatesGrid.Children.Add(grd_without_vehicles);
            contentGrid.Children.Add(emptyStatesGrid);

            lstVehicles = new ListView(ListViewCachingStrategy.RecycleElement)
            {
                HasUnevenRows = true,
                IsPullToRefreshEnabled = true,
                SeparatorColor = GetResource<Color>("colorLine")
            };
            Grid.SetRow(lstVehicles, 2);
            lstVehicles.SetBinding(ListView.IsRefreshingProperty, "IsBusy");
            lstVehicles.SetBinding(VisualElement.IsVisibleProperty, "HasVehicles");
            lstVehicles.SetBinding(ListView.ItemsSourceProperty, new Binding("VehiclesSource", BindingMode.OneWay));
            lstVehicles.SetBinding(ListView.RefreshCommandProperty, "LoadVehicleCommand");

            var selectItemBehavior = new EventToCommandBehavior();
            selectItemBehavior.SetBinding(EventToCommandBehavior.CommandProperty, "SelectItemCommand");
            selectItemBehavior.SetValue(EventToCommandBehavior.EventNameProperty, "ItemTapped");
            lstVehicles.Behaviors.Add(selectItemBehavior);

            lstVehicles.Footer = new Grid { Padding = new Thickness(40) };
            lstVehicles.ItemTemplate = new DataTemplate(CreateVehicleCell);
            contentGrid.Children.Add(lstVehicles);
            mainGrid.Children.Add(contentGrid);

            var pageGrid = new Grid();
            pageGrid.Children.Add(mainGrid);

            grdPhone = new Grid
            {
                Margin = new Thickness(5),
                HorizontalOptions = LayoutOptions.End,
                VerticalOptions = LayoutOptions.End
            };
            grdPhone.SetBinding(VisualElement.IsVisibleProperty, "User.IsLatam");
            var callCentralTap = new TapGestureRecognizer();
            callCentralTap.SetBinding(TapGestureRecognizer.CommandProperty, "CallCentralCommand");
            grdPhone.GestureRecognizers.Add(callCentralTap);
            grdPhone.Children.Add(new Image { Source = "call_phone", WidthRequest = 70 });
            pageGrid.Children.Add(grdPhone);

            var optionsGrid = new Grid();
            optionsGrid.SetBinding(VisualElement.IsVisibleProperty, "IsVisibleOptions");
            var countryLabel = new Label();
            countryLabel.SetBinding(Label.TextProperty, "User.CountryId");
            optionsGrid.Children.Add(countryLabel);

            var optionsPhone = new OptionsPhoneView();
            optionsPhone.SetBinding(BindableObject.BindingContextProperty, "OptionContext");
            var hideOptionsTap = new TapGestureRecognizer();
            hideOptionsTap.SetBinding(TapGestureRecognizer.CommandProperty,
                new Binding("BindingContext.HideOptionsCommand", source: vehiclesPage));
            optionsPhone.GestureRecognizers.Add(hideOptionsTap);
            optionsGrid.Children.Add(optionsPhone);
            pageGrid.Children.Add(optionsGrid);

            Content = pageGrid;
        }

        /// <summary>
        /// Throws if the key is missing or holds another type.
        /// </summary>
        static T GetResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        static string Translate(string key)
        {
            // ProvideValue is given a null service provider, and the result is null whenever it is
            // not a string.
            return ((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null) as string;
        }
    }
}
