using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using System.Threading.Tasks;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Hosts the online payment page at the URL passed in through navigation.
    /// </summary>
    public class PlaceToPayViewModel : ViewModelBase,IEventPage
    {
        #region Properties
        private string urlPlaceToPay;
        public string UrlPlaceToPay { get { return urlPlaceToPay; } set { SetPropertyValue(ref urlPlaceToPay, value); } }
        #endregion

        #region Functions
 
        public override Task Initialize(object navigationData)
        {
            // Navigation data must be a string or null; any other type throws an
            // InvalidCastException here.
            UrlPlaceToPay = (string)navigationData;
            return Task.CompletedTask;
        }

        public async Task OnAppering()
        {
            // Refreshes the invoice summary each time this page appears, so paid amounts show up
            // right away.
            var invoiceResumeViewModel = Startup.Resolve<InvoiceResumeViewModel>();
            
            await ShowProgressDialog();

            await invoiceResumeViewModel.OnAppearing();

            HideProgressDialog();
        }
        #endregion
    }
}
