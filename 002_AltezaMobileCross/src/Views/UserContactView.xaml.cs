/*
 * Page code-behind whose text-change handler asks the bound view model to revalidate the user
 * contact, once per change carrying non-empty text.
 */
using Alteza.Mobile.Cross.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserContactView : ContentPage
    {
        public UserContactView()
        {
            InitializeComponent();
        }

        void OnTextChanged(object sender, TextChangedEventArgs e)
        {
            // Clearing a field gives null or empty text, so it returns before validating.
            if (string.IsNullOrEmpty(e.NewTextValue))
            {
                return;
            }

            // Any other binding context, or none, skips validation silently.
            if (BindingContext is UserContactViewModel viewModel)
            {
                viewModel.ValidateUserContact();
            }
        }
    }
}
