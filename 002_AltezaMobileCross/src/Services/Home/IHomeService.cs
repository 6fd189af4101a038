/*
 * Exposes the home screen's view models as read-only properties and builds a list of Xamarin.Forms
 * pages for a country.
 */
using Alteza.Mobile.Cross.ViewModels;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Services.Home
{
    public interface IHomeService
    {
        InvoiceResumeViewModel InvoiceResumeView { get; }
        MapLocationViewModel MapView { get; }
        SettingViewModel SettingView { get; }
        VehicleViewModel VehicleView { get; }
        AlarmViewModel AlarmView { get; }
        /// <summary>
        /// The pages are chosen by country id, asynchronously.
        /// </summary>
        Task<List<Page>> GetPagesByCountry(int countryId);
    }
}
