/*
 * Page code-behind whose only logic runs when the page leaves the screen: if it is bound to a
 * ContactDetailViewModel, it awaits that model's progress dialog and then hides it.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Alteza.Mobile.Cross.ViewModels;
namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ContactDetailView : ContentPage
    {
        public ContactDetailView()
        {
            // Loads the compiled XAML.
            InitializeComponent();
        }

        protected override async void OnDisappearing()
        {
            base.OnDisappearing();
            // Pages whose BindingContext is null or another type skip the dialog entirely.
            if (BindingContext is ContactDetailViewModel viewModel) {
                try
                {
                    await viewModel.ShowProgressDialog();
                }
                finally
                {
                    // The finally block hides the dialog even when showing it throws.
                    viewModel.HideProgressDialog();
                }
            }
        }
    }
}
