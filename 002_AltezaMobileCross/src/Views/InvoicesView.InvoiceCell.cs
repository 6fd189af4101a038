using System;
using Microsoft.AppCenter.Analytics;
using Alteza.Mobile.Cross.Controls;
using Alteza.Mobile.Cross.Helpers;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Infrastructure;
using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    public partial class InvoicesView : ContentPage
    {
        public InvoicesView()
        {
            try
            {
                // This is tracked before the layout is built, so the screen open is recorded even
                // if the later steps throw.
                Analytics.TrackEvent(GetType().Name);

                InitializeComponent();
                // The view model is resolved after InitializeComponent, so bindings declared in
                // XAML see the context once it is set.
                BindingContext = ServiceLocator.Locator.Resolve<InvoicesViewModel>();
            }
            catch (Exception ex)
            {
                // The constructor runs before the page is shown, so the alert is queued on the
                // main thread instead of awaited here. A failure at any step leaves the page with
                // whatever it had built so far, possibly no binding context.
                Xamarin.Forms.Device.InvokeOnMainThreadAsync(() => this.DisplayAlert("Exception", $"{ex.Message}\n\n Source[{ex.Source}]", "Cerrar"));
            }
        }

        private object GetResource(string key)
        {
            // Page-level resources take precedence over application resources. A key missing from
            // both throws from the application dictionary indexer.
            return Resources.TryGetValue(key, out var value) ? value : Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // ProvideValue is called with a null service provider. The result is cast to string,
            // so the extension must return text for a plain key.
            return (string)new TranslateExtension { Text = key }.ProvideValue(null);
        }

        /// <summary>
        /// Builds one list row. Cell bindings resolve against the invoice item, and commands
        /// resolve against pageListInvoices.
        /// </summary>
        private ViewCell CreateInvoiceCell()
        {
            var rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });

            var contentGrid = new Grid();
            Grid.SetRow(contentGrid, 0);
            // The 0.15 and 0.85 star weights split the row width 15 to 85 between the check column
            // and the details.
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.15, GridUnitType.Star) });
            contentGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.85, GridUnitType.Star) });

            var checkLayout = new StackLayout
            {
                Margin = new Thickness(6, 0, 0, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            Grid.SetColumn(checkLayout, 0);

            var layoutTap = new TapGestureRecognizer();
            // Row cells have the invoice as their binding context, so the command is taken from
            // the list page's context. The row itself is passed as the parameter.
            layoutTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CheckedInvoiceCommand", source: pageListInvoices));
            layoutTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            checkLayout.GestureRecognizers.Add(layoutTap);

            var invoiceCheck = new ExtendedCheck { VerticalOptions = LayoutOptions.CenterAndExpand };
            invoiceCheck.SetBinding(ExtendedCheck.CheckedProperty, new Binding("IsChecked"));
            // Visibility is the inverse of IsPending, taken from the InvertBooleanConverter
            // resource.
            invoiceCheck.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPending", converter: (IValueConverter)GetResource("InvertBooleanConverter")));

            var checkTap = new TapGestureRecognizer();
            // The check gets its own recognizer bound to the same command and parameter as the
            // surrounding layout. Taps on the check and on its margin both toggle the same
            // invoice.
            checkTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("BindingContext.CheckedInvoiceCommand", source: pageListInvoices));
            checkTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, new Binding("."));
            invoiceCheck.GestureRecognizers.Add(checkTap);

            checkLayout.Children.Add(invoiceCheck);
            contentGrid.Children.Add(checkLayout);

            var detailGrid = new Grid { Margin = new Thickness(8, 10, 16, 8) };
            Grid.SetColumn(detailGrid, 1);
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            var numberLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(numberLayout, 0);
            Grid.SetColumn(numberLayout, 0);

            var numberTitleLabel = new Label
            {
                FontSize = 14,
                Text = Translate("strInvoieNumber"),
                TextColor = (Color)GetResource("colorBlackText")
            };
            numberLayout.Children.Add(numberTitleLabel);

            var numberLabel = new Label
            {
                FontSize = 14,
                TextColor = (Color)GetResource("colorBlackText")
            };
            numberLabel.SetBinding(Label.TextProperty, new Binding("Id"));
            numberLayout.Children.Add(numberLabel);
            detailGrid.Children.Add(numberLayout);

            var dueLabel = new Label { HorizontalOptions = LayoutOptions.End };
            Grid.SetRow(dueLabel, 0);
            // The due tag and the pending tag both sit in row 0, so they share one line when both
            // flags are true.
            Grid.SetColumn(dueLabel, 2);
            dueLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsExpired"));
            dueLabel.Text = Translate("strInvoiceDue");
            dueLabel.TextColor = (Color)GetResource("colorRedAlteza");
            detailGrid.Children.Add(dueLabel);

            var pendingGrid = new Grid { HorizontalOptions = LayoutOptions.End };
            Grid.SetRow(pendingGrid, 0);
            Grid.SetColumn(pendingGrid, 1);
            pendingGrid.SetBinding(VisualElement.IsVisibleProperty, new Binding("IsPending"));

            var pendingLabel = new Label
            {
                HorizontalOptions = LayoutOptions.End,
                Text = Translate("strInvoicePending"),
                TextColor = (Color)GetResource("colorGreenAlteza")
            };
            pendingGrid.Children.Add(pendingLabel);
            detailGrid.Children.Add(pendingGrid);

            var dueDateLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            Grid.SetRow(dueDateLayout, 2);
            Grid.SetColumn(dueDateLayout, 0);

            var dueDateTitleLabel = new Label
            {
                FontSize = 12,
                Text = Translate("strDueDate")
            };
            dueDateLayout.Children.Add(dueDateTitleLabel);

            var dueDateLabel = new Label { FontSize = 12 };
            // The due date is always formatted day/month/year, whatever the device culture.
            dueDateLabel.SetBinding(Label.TextProperty, new Binding("DueDate", stringFormat: "{0:dd/MM/yyyy}"));
            dueDateLayout.Children.Add(dueDateLabel);
            detailGrid.Children.Add(dueDateLayout);

            var valueLabel = new Label { FontSize = 24 };
            Grid.SetRow(valueLabel, 1);
            Grid.SetColumn(valueLabel, 0);
            // The amount is formatted by the ValueGlobalizationConverter resource rather than a
            // string format.
            valueLabel.SetBinding(Label.TextProperty, new Binding("Value", converter: (IValueConverter)GetResource("ValueGlobalizationConverter")));
            valueLabel.TextColor = (Color)GetResource("colorBlackText");
            detailGrid.Children.Add(valueLabel);

            var downloadButton = new ImageButton { BackgroundColor = Color.Transparent };
            Grid.SetRow(downloadButton, 2);
            // The download button and the arrow image share row 2 and column 2. The button is
            // start-aligned and the arrow end-aligned, so both stay visible.
            Grid.SetColumn(downloadButton, 2);
            downloadButton.SetBinding(ImageButton.CommandProperty, new Binding("BindingContext.OnImageButtonCommand", source: pageListInvoices));
            downloadButton.SetBinding(ImageButton.CommandParameterProperty, new Binding("."));
            downloadButton.HeightRequest = 25;
            downloadButton.HorizontalOptions = LayoutOptions.Start;
            downloadButton.Source = "download";
            downloadButton.VerticalOptions = LayoutOptions.Center;
            downloadButton.WidthRequest = 25;
            detailGrid.Children.Add(downloadButton);

            var arrowImage = new Image
            {
                HeightRequest = 20,
                HorizontalOptions = LayoutOptions.End,
                Source = "arrow_right",
                VerticalOptions = LayoutOptions.Center
            };
            Grid.SetRow(arrowImage, 2);
            Grid.SetColumn(arrowImage, 2);
            detailGrid.Children.Add(arrowImage);

            contentGrid.Children.Add(detailGrid);
            rootGrid.Children.Add(contentGrid);

            return new ViewCell { View = rootGrid };
        }
    }
}
