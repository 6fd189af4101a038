/*
 * Search page that focuses its entry while shown and asks the bound view model to search only as
 * the typed text grows.
 */
using Alteza.Mobile.Cross.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchPlaceView : ContentPage
    {
        public SearchPlaceView()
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
            // Without a SearchPlaceViewModel as context, typing does nothing.
            if (BindingContext is SearchPlaceViewModel viewModel)
            {
                int? count = e.NewTextValue?.Length;
                // Lifted comparison: true only when both lengths exist and the new one is larger,
                // so "ab" to "abc" searches, deletions don't, and a null old value gives false.
                bool isvalid = count > e.OldTextValue?.Length;
                if (isvalid)
                    viewModel.SearchPlace();
            }
        }
    }
}
