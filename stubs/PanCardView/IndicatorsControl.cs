// Stand-in for PanCardView's IndicatorsControl: a row of one indicator per item of its CardsView,
// styled with SelectedIndicatorStyle for the item shown and UnselectedIndicatorStyle for the rest.
// The indicators are Frames, so the styles' TargetType is Frame or one of its bases.
using Xamarin.Forms;

namespace PanCardView.Controls
{
    public class IndicatorsControl : StackLayout
    {
        public static readonly BindableProperty SelectedIndicatorStyleProperty =
            BindableProperty.Create(nameof(SelectedIndicatorStyle), typeof(Style), typeof(IndicatorsControl), null,
                propertyChanged: (b, o, n) => ((IndicatorsControl)b).ApplyStyles());

        public static readonly BindableProperty UnselectedIndicatorStyleProperty =
            BindableProperty.Create(nameof(UnselectedIndicatorStyle), typeof(Style), typeof(IndicatorsControl), null,
                propertyChanged: (b, o, n) => ((IndicatorsControl)b).ApplyStyles());

        private int selectedIndex;

        public IndicatorsControl()
        {
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.Center;
            VerticalOptions = LayoutOptions.End;
        }

        public Style SelectedIndicatorStyle
        {
            get => (Style)GetValue(SelectedIndicatorStyleProperty);
            set => SetValue(SelectedIndicatorStyleProperty, value);
        }

        public Style UnselectedIndicatorStyle
        {
            get => (Style)GetValue(UnselectedIndicatorStyleProperty);
            set => SetValue(UnselectedIndicatorStyleProperty, value);
        }

        /// <summary>Called by the CardsView that holds it whenever its items or selection change.</summary>
        internal void Update(int count, int selected)
        {
            selectedIndex = selected;
            while (Children.Count > count)
                Children.RemoveAt(Children.Count - 1);
            while (Children.Count < count)
                Children.Add(new Frame());
            ApplyStyles();
        }

        private void ApplyStyles()
        {
            for (var i = 0; i < Children.Count; i++)
                Children[i].Style = i == selectedIndex ? SelectedIndicatorStyle : UnselectedIndicatorStyle;
        }
    }
}
