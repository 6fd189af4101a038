using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.TrafficControl;
using Alteza.Mobile.Model.Traffic;
using Alteza.Mobile.Model.Vehicle;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Shows a vehicle's finished routes for a date range, at most 180 days back, opened with an
    /// EventModel as navigation data.
    /// </summary>
    public class RouteHistoryViewModel : ViewModelBase
    {
        #region variables

        private readonly IRouteHistoryService routeHistoryService;
        private ObservableCollection<EndRouteModel> endRoutes;
        private DateTime lastDateEndRoute;
        private DateTime lastDateStartRoute;
        private DateTime maxDateEndRoute;
        private DateTime maxDateRoute;
        private DateTime minDateEndRoute;
        private DateTime minDateRoute;
        private string titleRouteHistory;
        private EventModel vehicle;
        #endregion

        public RouteHistoryViewModel(IRouteHistoryService routeHistoryService)
        {
            this.routeHistoryService = routeHistoryService;
            SetLimitsDates();
        }

        #region commands

        public ICommand ApplySearchHistoryCommand => new RelayCommand(() => ApplySearch());
        public ObservableCollection<EndRouteModel> EndRoutes { get => endRoutes; set => SetPropertyValue(ref endRoutes, value); }
        public ICommand GoRouteHistoryDetailCommand => new RelayCommand<EndRouteModel>(obj => GoRouteHistoryDetail(obj));
        public DateTime LastDateEndRoute { get => lastDateEndRoute; set => SetPropertyValue(ref lastDateEndRoute, value); }
        public DateTime LastDateStartRoute { get => lastDateStartRoute; set => SetPropertyValue(ref lastDateStartRoute, value); }
        public DateTime MaxDateEndRoute { get => maxDateEndRoute; set => SetPropertyValue(ref maxDateEndRoute, value); }
        public DateTime MaxDateRoute { get => maxDateRoute; set => SetPropertyValue(ref maxDateRoute, value); }
        public DateTime MinDateEndRoute { get => minDateEndRoute; set => SetPropertyValue(ref minDateEndRoute, value); }
        public DateTime MinDateRoute { get => minDateRoute; set => SetPropertyValue(ref minDateRoute, value); }
        public string TitleRouteHistory { get => titleRouteHistory; set => SetPropertyValue(ref titleRouteHistory, value); }
        public EventModel Vehicle { get => vehicle; set => SetPropertyValue(ref vehicle, value); }
        #endregion

        #region methods

        /// <summary>
        /// Only an EventModel starts a search; any other navigation data leaves the list empty and
        /// the title unset.
        /// </summary>
        public override Task Initialize(object navigationData)
        {
            if (navigationData != null)
                if (navigationData is EventModel model)
                {
                    Vehicle = model;
                    TitleRouteHistory = $"{TranslateService.Get("strRoutes")} {Vehicle.ServiceCode}";
                    // Both ends are set to today, so the first search covers just the current day
                    // rather than the 180-day default from the constructor.
                    LastDateStartRoute = DateTime.Now;
                    LastDateEndRoute = DateTime.Now;
                    ApplySearch();
                }

            return base.Initialize(navigationData);
        }

        /// <summary>
        /// Async void because it runs from a command and from Initialize; every exception must be
        /// caught here or it would escape to the synchronization context.
        /// </summary>
        private async void ApplySearch()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    // A fresh collection clears the old results before the request, so a failed
                    // search never leaves stale routes on screen.
                    EndRoutes = new ObservableCollection<EndRouteModel>();

                    await ShowProgressDialog();

                    // The picked day starts at local midnight and is shifted to UTC by subtracting
                    // the user's offset; with UnitTimeZone -5, Mar 3 00:00 becomes Mar 3 05:00.
                    DateTime startDate = new DateTime(LastDateStartRoute.Year, LastDateStartRoute.Month,
                        LastDateStartRoute.Day, 0, 0, 0).AddHours(-User.Preferences.TimeZone.UnitTimeZone);
                    
                    // The end is 23:59:59 of the picked day, shifted the same way, so the whole
                    // last day is included.
                    DateTime endDate = new DateTime(LastDateEndRoute.Year, LastDateEndRoute.Month,
                        LastDateEndRoute.Day, 23, 59, 59).AddHours(-User.Preferences.TimeZone.UnitTimeZone);

                    var endRouteDto = await routeHistoryService.GetEndRoutesHistory(new Model.Dto.GetEndRouteDto()
                    {
                        ServiceCode = Vehicle.ServiceCode,
                        StartDate = startDate.ToString("yyyy-MM-dd HH:mm:ss"),
                        EndDate = endDate.ToString("yyyy-MM-dd HH:mm:ss"),
                        UserName = User.Security.UserName
                    }, User.Preferences.TimeZone.UnitTimeZone);

                    // Both "OK" and "Created" count as success; any other status empties the list.
                    if (endRouteDto.StatusCode == "OK" || endRouteDto.StatusCode == "Created")
                        EndRoutes = endRouteDto.EndRoutes;
                    else
                        EndRoutes.Clear();
                }
                else
                {
                    ToastService.LongAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception e)
            {
                SendException(e, ExceptionCode.ERROR_ROUTE_HISTORY);
            }
            finally
            {
                // Runs on every path, including offline, so HideProgressDialog must tolerate being
                // called when no dialog was shown.
                HideProgressDialog();
            }
        }

        private async void GoRouteHistoryDetail(EndRouteModel obj)
        {
            AnalyticsSendEvent(Trace.Information, "GoRouteHistoryDetail");
            await ShowProgressDialog();
            await NavigationService.NavigateTo<RouteHistoryDetailViewModel>(obj);
            HideProgressDialog();
        }

        /// <summary>
        /// The pickers allow today back to 180 days ago, and the start defaults to that lower
        /// bound.
        /// </summary>
        private void SetLimitsDates()
        {
            MaxDateEndRoute = DateTime.Now.Date;
            MaxDateRoute = DateTime.Now.Date;

            MinDateRoute = DateTime.Now.AddDays(-180).Date;
            MinDateEndRoute = DateTime.Now.AddDays(-180).Date;

            LastDateEndRoute = DateTime.Now;
            LastDateStartRoute = MinDateRoute;
        }

        /// <summary>
        /// Accepts the range only if both ends fall within six months of now in UTC and the start
        /// is not after the end.
        /// </summary>
        private Task<bool> ValidateRangeDate(DateTime startDate, DateTime endDate)
        {
            bool valid = false;

            if (startDate >= DateTime.UtcNow.AddMonths(-6)
                && endDate >= DateTime.UtcNow.AddMonths(-6)
                && startDate <= endDate)
                valid = true;

            return Task.FromResult(valid);
        }
        #endregion
    }
}
