// Stand-in for Xamarin.CommunityToolkit's validation behaviors (ValidationBehavior,
// NumericValidationBehavior): the behavior follows its view's binding context and writes IsValid
// from the view's text each time the text changes.
using System;
using System.ComponentModel;
using Xamarin.Forms;

namespace Xamarin.CommunityToolkit.Behaviors.Internals
{
    public abstract class ValidationBehavior : Behavior<VisualElement>
    {
        /// <summary>Written by the behavior; a binding on it carries the result to its source.</summary>
        public static readonly BindableProperty IsValidProperty =
            BindableProperty.Create(nameof(IsValid), typeof(bool), typeof(ValidationBehavior), true, BindingMode.OneWayToSource);

        private VisualElement view;

        public bool IsValid
        {
            get => (bool)GetValue(IsValidProperty);
            set => SetValue(IsValidProperty, value);
        }

        protected abstract bool Validate(object value);

        protected override void OnAttachedTo(VisualElement bindable)
        {
            base.OnAttachedTo(bindable);
            view = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnViewBindingContextChanged;
            bindable.PropertyChanged += OnViewPropertyChanged;
            Revalidate();
        }

        protected override void OnDetachingFrom(VisualElement bindable)
        {
            bindable.BindingContextChanged -= OnViewBindingContextChanged;
            bindable.PropertyChanged -= OnViewPropertyChanged;
            view = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnViewBindingContextChanged(object sender, EventArgs e)
        {
            BindingContext = view.BindingContext;
            Revalidate();
        }

        private void OnViewPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == InputView.TextProperty.PropertyName)
                Revalidate();
        }

        private void Revalidate() => IsValid = Validate((view as InputView)?.Text);
    }
}

namespace Xamarin.CommunityToolkit.Behaviors
{
    using System.Globalization;
    using Xamarin.CommunityToolkit.Behaviors.Internals;

    /// <summary>Valid when the text is a number between MinimumValue and MaximumValue, both included.</summary>
    public class NumericValidationBehavior : ValidationBehavior
    {
        public double MinimumValue { get; set; } = double.NegativeInfinity;

        public double MaximumValue { get; set; } = double.PositiveInfinity;

        protected override bool Validate(object value) =>
            double.TryParse(value as string, NumberStyles.Number, CultureInfo.CurrentCulture, out var number)
            && number >= MinimumValue && number <= MaximumValue;
    }
}
