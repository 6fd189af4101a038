using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Behavior
{
    /// <summary>
    /// An entry behaviour that acts on every change of the entry's text while it is attached.
    /// </summary>
    public abstract class EntryTextBehavior : Behavior<Entry>
    {
        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.TextChanged += OnTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnTextChanged;
            base.OnDetachingFrom(bindable);
        }

        protected abstract void OnTextChanged(object sender, TextChangedEventArgs e);
    }
}
