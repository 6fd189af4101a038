/*
 * Page that filters safe-word typing, reverting disallowed input and then triggering view-model
 * validation.
 */
using System.Text.RegularExpressions;
using Alteza.Mobile.Cross.ViewModels.SafetyRoute;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views.SafetyRoute
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SafetyRouteSafeWordView : ContentPage
    {
        public SafetyRouteSafeWordView()
        {
            InitializeComponent();
        }
            private void OnTextChanged(object sender, TextChangedEventArgs e)
            {
                
                // Empty text returns early, so clearing the field skips validation.
                if (string.IsNullOrEmpty(e.NewTextValue))
                    return;

                var regexItem = new Regex("^[a-zA-Z\u00E1-\u00FC ]*$");
                
                if (!regexItem.IsMatch(e.NewTextValue))
                    ((Entry)sender).Text = e.OldTextValue;
                
                // Runs even after a revert.
                if (this.BindingContext is SafetyRouteSafeWordViewModel viewModel)
                    viewModel.ValidateSafeWord();
            }
        }
    
}
