using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.Views;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Services.Home
{
    public class HomeService : IHomeService
    {
        private readonly ITranslateService translateService;

        /// <summary>
        /// The tab view models are resolved once, so every set of pages built by this service
        /// shares the same instances and their state.
        /// </summary>
        public HomeService(ITranslateService translateService)
        {
            this.translateService = translateService;
            SettingView = Startup.Resolve<SettingViewModel>();
            InvoiceResumeView = Startup.Resolve<InvoiceResumeViewModel>();
            VehicleView = Startup.Resolve<VehicleViewModel>();
            MapView = Startup.Resolve<MapLocationViewModel>();
            AlarmView = Startup.Resolve<AlarmViewModel>();
        }

        public AlarmViewModel AlarmView { get; }
        public InvoiceResumeViewModel InvoiceResumeView { get; }
        public MapLocationViewModel MapView { get; }
        public SettingViewModel SettingView { get; }
        public VehicleViewModel VehicleView { get; }

        /// <summary>
        /// countryId is not used. Every country gets the same four tabs in this order: vehicles,
        /// map, payments, account.
        /// </summary>
        public Task<List<Page>> GetPagesByCountry(int countryId)
        {
            List<Page> pages = new List<Page>();

            // The local names differ from the view model properties only in the Tab suffix.
            // VehicleView on the right refers to the property, not the view type.
            Page VehiclesTab = new VehicleView
            {
                Title = translateService.Get("strVehicles"),
                BindingContext = VehicleView,
                IconImageSource = "list"
            };

            // Each tab hides the navigation bar, so each view must draw its own header.
            NavigationPage.SetHasNavigationBar(VehiclesTab, false);

            pages.Add(VehiclesTab);

            Page MapTab = new MapLocationView
            {
                Title = translateService.Get("strMap"),
                BindingContext = MapView,
                IconImageSource = "map"
            };

            NavigationPage.SetHasNavigationBar(MapTab, false);

            pages.Add(MapTab);

            Page InvoicesTab = new InvoiceResumeView
            {
                Title = translateService.Get("strPayments"),
                BindingContext = InvoiceResumeView,
                IconImageSource = "Payments"
            };

            NavigationPage.SetHasNavigationBar(InvoicesTab, false);

            pages.Add(InvoicesTab);

            Page AccountTab = new SettingView
            {
                Title = translateService.Get("strAccount"),
                BindingContext = SettingView,
                IconImageSource = "ic_my_account"
            };

            NavigationPage.SetHasNavigationBar(AccountTab, false);

            pages.Add(AccountTab);

            return Task.FromResult(pages);
        }
    }
}
