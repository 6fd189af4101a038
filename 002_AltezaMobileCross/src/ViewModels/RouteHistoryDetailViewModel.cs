using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Services.TrafficControl;
using Alteza.Mobile.Model.Traffic;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// Shows the details of a finished route and tells the user when one of its dates was never
    /// recorded.
    /// </summary>
    public class RouteHistoryDetailViewModel : ViewModelBase
    {
        #region private variables
        readonly IRouteHistoryService routeHistoryService;
        private EndRouteForDetailModel endRouteForDetail;
        #endregion

        #region Properties
        public ICommand ArrivalDateCommand => new Command.RelayCommand(ArrivalDate);
        public ICommand AssignmentDateCommand => new Command.RelayCommand(AssignmentDate);
        public ICommand BackPageCommand => new Command.RelayCommand(BackPage);
        public ICommand EndDateCommand => new Command.RelayCommand(EndDate);
        public EndRouteForDetailModel EndRouteForDetail { get { return endRouteForDetail; } set { SetPropertyValue(ref endRouteForDetail, value); } }
        public ICommand StartDateCommand => new Command.RelayCommand(StartDate);
        #endregion

        #region Constructor
        public RouteHistoryDetailViewModel(IRouteHistoryService routeHistoryService)
        {
            this.routeHistoryService = routeHistoryService;
        }
        #endregion

        #region Function
        public override Task Initialize(object navigationData)
        {
            if (navigationData != null)
            {
                if (navigationData is EndRouteModel endRoute)
                {
                    // Blocks on the service call while the page is being initialised.
                    EndRouteForDetail = routeHistoryService.GetEndRoutesHistoryDetail(endRoute.RouteId, endRoute.TripId).Result;
                }
            }
            return base.Initialize(navigationData);
        }

        private void ArrivalDate()
        {
            // A Date equal to DateTime.MinValue means the date was never recorded, so the user is
            // told no information is available.
            if (EndRouteForDetail.ArrivalDate.Date == System.DateTime.MinValue)
            {
                ToastService.LongAlert(TranslateService.Get("strThereNotInformacion"));
            }
        }

        private void AssignmentDate()
        {
            if (EndRouteForDetail.AssignmentDate.Date == System.DateTime.MinValue)
            {
                ToastService.LongAlert(TranslateService.Get("strThereNotInformacion"));
            }
        }
        private async void BackPage()
        {
            await NavigationService.GoBack();
        }
        private void EndDate()
        {
            if (EndRouteForDetail.EndDate.Date == System.DateTime.MinValue)
            {
                ToastService.LongAlert(TranslateService.Get("strThereNotInformacion"));
            }
        }
        private void StartDate()
        {
            if (EndRouteForDetail.StartDate.Date == System.DateTime.MinValue)
            {
                ToastService.LongAlert(TranslateService.Get("strThereNotInformacion"));
            }
        }
        #endregion
    }
}
