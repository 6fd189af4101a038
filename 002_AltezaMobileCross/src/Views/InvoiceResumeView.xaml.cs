/*
 * A Xamarin.Forms page that, whenever it appears, passes the event on to its binding context if
 * that context implements IHomeContent.
 */
using Alteza.Mobile.Cross.ViewModels.Interfaces;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceResumeView : ContentPage
    {
        public InvoiceResumeView()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            
            // A null binding context, or one of another type, is skipped.
            if (BindingContext is IHomeContent viewModel)
            {
                viewModel.OnAppearing();
            }
        }
    }
}
