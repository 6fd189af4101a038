/*
 * Page that keeps its search entry focused while visible and asks its view model to search places
 * when the typed text grows. A search runs only if the binding context is a
 * SafetyRouteSearchPlaceViewModel.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alteza.Mobile.Cross.ViewModels.SafetyRoute;

namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteSearchPlaceView : ContentPage
    {
        public SafetyRouteSearchPlaceView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            SearchText.Focus();
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            SearchText.Unfocus();
            base.OnDisappearing();
        }

        private void SearchText_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (BindingContext is SafetyRouteSearchPlaceViewModel viewModel)
            {
                // A lifted comparison with a null length is false, so both texts must be non-null:
                // "ab" to "abc" searches, while "abc" to "ab" or a same-length replacement does
                // not.
                if (e.NewTextValue?.Length > e.OldTextValue?.Length)
                {
                    viewModel.SearchPlace();
                }
            } 
        }
    }
}
