// Stand-in for PanCardView's CardsView and CarouselView: a grid that shows the item at
// SelectedIndex through ItemTemplate, under its other children, and tells the IndicatorsControl
// children which item is shown. There are no gestures: a swipe is a change of SelectedIndex.
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using PanCardView.Controls;
using Xamarin.Forms;

namespace PanCardView
{
    public class CardsView : Grid
    {
        public static readonly BindableProperty ItemsSourceProperty =
            BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(CardsView), null,
                propertyChanged: (b, o, n) => ((CardsView)b).OnItemsSourceChanged(o as INotifyCollectionChanged, n as INotifyCollectionChanged));

        public static readonly BindableProperty ItemTemplateProperty =
            BindableProperty.Create(nameof(ItemTemplate), typeof(DataTemplate), typeof(CardsView), null,
                propertyChanged: (b, o, n) => ((CardsView)b).Refresh());

        public static readonly BindableProperty SelectedIndexProperty =
            BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(CardsView), 0, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((CardsView)b).Refresh());

        private View currentView;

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

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        /// <summary>The item shown, or null when there is none at SelectedIndex.</summary>
        public object SelectedItem => ItemsSource?.Cast<object>().ElementAtOrDefault(SelectedIndex);

        public int ItemsCount => ItemsSource?.Cast<object>().Count() ?? 0;

        protected override void OnChildAdded(Element child)
        {
            base.OnChildAdded(child);
            if (child is IndicatorsControl indicators)
                indicators.Update(ItemsCount, SelectedIndex);
        }

        private void OnItemsSourceChanged(INotifyCollectionChanged oldItems, INotifyCollectionChanged newItems)
        {
            if (oldItems != null)
                oldItems.CollectionChanged -= OnItemsChanged;
            if (newItems != null)
                newItems.CollectionChanged += OnItemsChanged;
            Refresh();
        }

        private void OnItemsChanged(object sender, NotifyCollectionChangedEventArgs e) => Refresh();

        private void Refresh()
        {
            var item = SelectedItem;
            if (currentView != null)
            {
                Children.Remove(currentView);
                currentView = null;
            }
            if (item != null && ItemTemplate != null)
            {
                var template = ItemTemplate is DataTemplateSelector selector ? selector.SelectTemplate(item, this) : ItemTemplate;
                currentView = (View)template.CreateContent();
                currentView.BindingContext = item;
                Children.Insert(0, currentView);
            }
            foreach (var indicators in Children.OfType<IndicatorsControl>())
                indicators.Update(ItemsCount, SelectedIndex);
        }
    }

    public class CarouselView : CardsView
    {
    }
}
