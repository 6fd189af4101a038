using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class AlarmDetailView : ContentPage
    {
        public AlarmDetailView()
        {
            InitializeComponent();
            // The additional alarm fields are listed with the row built in code below.
            lstData.ItemTemplate = CreateFieldTemplate();
        }

        #region Auxiliary
        /// <summary>
        /// Builds the alarm field row: translated key on the left, raw value on the right, bound to
        /// each item's Key and Value.
        /// </summary>
        private DataTemplate CreateFieldTemplate()
        {
            // The factory runs once per realized cell, so every row gets its own labels and
            // resource lookups.
            return new DataTemplate(() =>
            {
                var keyLabel = new Label
                {
                    FontSize = 14,
                    FontFamily = "sans-serif",
                    Style = FindResource("labelTextPlat") as Style,
                    VerticalOptions = LayoutOptions.Center,
                };
                // If TranslateConverter is not found, the cast yields null and the key shows
                // untranslated.
                keyLabel.SetBinding(Label.TextProperty, new Binding("Key", converter: FindResource("TranslateConverter") as IValueConverter));

                var StackPlate = new StackLayout
                {
                    Children =
                    {
                        keyLabel
                    },
                    Padding = new Thickness(0, 15),
                };
                Grid.SetColumn(StackPlate, 0);

                var valueLabel = new Label
                {
                    FontSize = 14,
                    FontFamily = "sans-serif",
                    HorizontalOptions = LayoutOptions.End,
                    Style = FindResource("labelTextPlat") as Style,
                    VerticalOptions = LayoutOptions.Center,
                };
                valueLabel.SetBinding(Label.TextProperty, new Binding("Value"));

                var StackKey = new StackLayout
                {
                    Children =
                    {
                        valueLabel
                    },
                    Padding = new Thickness(0, 15),
                };
                Grid.SetColumn(StackKey, 1);

                // Star widths split the row 4:6, so the key takes 40% and the value 60% of the
                // width left after the 30-unit side margins.
                Grid parentGrid = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = new GridLength (4, GridUnitType.Star) },
                        new ColumnDefinition { Width = new GridLength (6, GridUnitType.Star) }
                    }
                };
                parentGrid.Children.Add(StackPlate);
                parentGrid.Children.Add(StackKey);
                parentGrid.Margin = new Thickness(30, 0);
                return new ViewCell { View = parentGrid };
            });
        }

        private object FindResource(string key)
        {
            // Page resources are checked first, so a page-level key shadows one with the same name
            // in the application.
            if (Resources != null && Resources.TryGetValue(key, out var value))
                return value;

            if (Application.Current?.Resources != null && Application.Current.Resources.TryGetValue(key, out value))
                return value;

            // Null here makes the "as" casts null, so the label keeps its default style.
            return null;
        }
        #endregion Auxiliary
    }
}
