using Autofac;
using MonkeyCache.FileStore;
using Plugin.Multilingual;
using Alteza.Mobile.Cross.Tools;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Infrastructure.Services;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Alteza.Mobile.Cross.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InvoiceDetailView : ContentPage
    {
        public InvoiceDetailView()
        {
            // Builds the page from its compiled XAML markup; the named field detailPay stays null
            // until this runs.
            InitializeComponent();
        }

    }
}
