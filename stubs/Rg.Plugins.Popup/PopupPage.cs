// Stand-in for Rg.Plugins.Popup's PopupPage: a ContentPage shown over the current page, with the
// animation it is shown with. Nothing is drawn, so the animation is only kept.
using Rg.Plugins.Popup.Interfaces.Animations;
using Xamarin.Forms;

namespace Rg.Plugins.Popup.Pages
{
    public class PopupPage : ContentPage
    {
        public static readonly BindableProperty AnimationProperty =
            BindableProperty.Create(nameof(Animation), typeof(IPopupAnimation), typeof(PopupPage));

        public IPopupAnimation Animation
        {
            get => (IPopupAnimation)GetValue(AnimationProperty);
            set => SetValue(AnimationProperty, value);
        }

        // A popup is not a modal page: back dismisses it unless the page itself handles back.
        protected override bool OnBackButtonPressed() => false;
    }
}
