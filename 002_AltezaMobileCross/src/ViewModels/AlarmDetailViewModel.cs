/*
 * Drives an alarm detail screen: Initialize takes either a notification, whose alarm is fetched by
 * id and marked read, or an alarm object, and puts it in AlarmDetailV2, feeds it to the map view
 * model and sets the visibility flags for the attend button, comment box and detail panel.
 * AttendAlarm sends the attendance with a comment and handles three outcomes, polling the server
 * up to three times when the attend is not accepted. Real-time events subscribed in the
 * constructor redraw the map on new alarms and, for updates about the shown alarm, toggle the
 * button and, only in the notification case, overwrite the local status. Every way back leads to
 * the alarm list through NavigateAlarmView, which picks one of three routes from the current
 * navigation state.
 */
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.Alarm;
using Alteza.Mobile.Cross.Services.BoundedContext;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.Views;
using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Enumerations;
using Alteza.Mobile.Model.Login;
using Alteza.Mobile.Model.Notification;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels
{
    public class AlarmDetailViewModel : ViewModelBase
    {
        private readonly IAlarmService alarmService;
        private readonly IRealTimeAlarmService realTimeAlarmService;
        private readonly IUserService userService;
        private AlarmAttendModel alarmAttend;
        private AlarmModel alarmDetail;
        private AlarmModelV2 alarmDetailV2;
        /// <summary>
        /// Id of the first alarm in the last new-alarm event, compared on the next event so the map
        /// redraws only when it changes; it starts null, so the first event always redraws.
        /// </summary>
        private string AlarmIdOld;
        private string commentAttend;
        private string firstAlarmText;
        private bool hasAddionalDetails;
        /// <summary>
        /// Set by Initialize: true for the notification path, false for the alarm-object path; it
        /// decides whether update events write status into AlarmDetailV2.
        /// </summary>
        private bool IsNotification;
        private bool isVisibleAddComment;
        private bool isVisibleButton;
        private bool isVisibleDetail;
        private string lastAlarmText;
        private MapViewModel mapView;
        private string reasonSocial;
        private string userFullChangeState;

        public AlarmDetailViewModel(
            IAlarmService alarmService,
            IUserService userService,
            IRealTimeAlarmService realTimeAlarmService)
        {
            this.alarmService = alarmService;
            this.userService = userService;
            this.realTimeAlarmService = realTimeAlarmService;

            // Resolved from the container rather than injected; LoadDataMap calls Initialize on
            // it, so it must be set before any load or real-time event.
            MapView = Startup.Resolve<MapViewModel>();

            InitializeFields();

            // Events can arrive before Initialize sets AlarmDetailV2; the update handler returns
            // on a null alarm and LoadDataMap skips a null one.
            this.realTimeAlarmService.OnEventAlarmNew += RealTimeAlarmService_OnEventAlarmNew;
            this.realTimeAlarmService.OnEventAlarmUpdate += RealTimeAlarmService_OnEventAlarmUpdate;
        }

        public AlarmAttendModel AlarmAttend
        {
            get => alarmAttend;
            set => SetPropertyValue(ref alarmAttend, value, nameof(AlarmAttend));
        }

        public AlarmModel AlarmDetail
        {
            get => alarmDetail;
            set => SetPropertyValue(ref alarmDetail, value, nameof(AlarmDetail));
        }

        public AlarmModelV2 AlarmDetailV2
        {
            get => alarmDetailV2;
            set => SetPropertyValue(ref alarmDetailV2, value, nameof(AlarmDetailV2));
        }

        public string CommentAttend
        {
            get => commentAttend;
            set
            {
                // Longer values are dropped: the field keeps its old text and no change
                // notification is raised. The value must not be null, since its Length is read.
                if (value.Length <= 200)
                {
                    SetPropertyValue(ref commentAttend, value, nameof(CommentAttend));
                }
            }
        }

        public string FirstAlarmText
        {
            get => firstAlarmText;
            set => SetPropertyValue(ref firstAlarmText, value, nameof(FirstAlarmText));
        }

        public bool HasAdditionalDetails
        {
            get => hasAddionalDetails;
            set => SetPropertyValue(ref hasAddionalDetails, value, nameof(HasAdditionalDetails));
        }

        public bool IsVisibleAddComment
        {
            get => isVisibleAddComment;
            set => SetPropertyValue(ref isVisibleAddComment, value, nameof(IsVisibleAddComment));
        }

        public bool IsVisibleButton
        {
            get => isVisibleButton;
            set => SetPropertyValue(ref isVisibleButton, value, nameof(IsVisibleButton));
        }

        public bool IsVisibleDetail
        {
            get => isVisibleDetail;
            set => SetPropertyValue(ref isVisibleDetail, value, nameof(IsVisibleDetail));
        }

        public string LastAlarmText
        {
            get => lastAlarmText;
            set => SetPropertyValue(ref lastAlarmText, value, nameof(LastAlarmText));
        }

        public MapViewModel MapView
        {
            get => mapView;
            set => SetPropertyValue(ref mapView, value, nameof(MapView));
        }

        public string ReasonSocial
        {
            get => reasonSocial;
            set => SetPropertyValue(ref reasonSocial, value, nameof(ReasonSocial));
        }

        public string UserFullChangeState
        {
            get => userFullChangeState;
            set => SetPropertyValue(ref userFullChangeState, value, nameof(UserFullChangeState));
        }

        /// <summary>
        /// Each read of these properties builds a new command instance.
        /// </summary>
        public ICommand AttendAlarmCommand => new RelayCommandAsync(AttendAlarm);
        public ICommand GoToBackCommand => new RelayCommandAsync(GoToBack);
        public ICommand ShowDetailCommand => new RelayCommand(ShowDetail);

        /// <summary>
        /// Any other navigationData type, or null, loads nothing and leaves IsNotification false.
        /// Any exception is reported and the user is sent back to the alarm list; the dialog is
        /// hidden in finally either way.
        /// </summary>
        public override async Task Initialize(object navigationData)
        {
            try
            {
                await ShowProgressDialog();

                if (navigationData != null)
                {
                    switch (navigationData)
                    {
                        case NotificationModel model:
                            await LoadDataNotification(model.IdAlarm);

                            IsNotification = true;
                            break;

                        case AlarmModelV2 model:
                            await LoadData(model, "AlarmsPlatform");

                            IsNotification = false;
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                SendException(ex, false);
                await NavigateAlarmView();
            }
            finally
            {
                HideProgressDialog();
            }
        }

        public async Task NavigateAlarmView()
        {
            try
            {
                await ShowProgressDialog();
                // When the root page is the start view, home is opened first and the alarm tab is
                // then selected in it.
                if (NavigationService.CurrentPage.RootPage.GetType() == typeof(StartView))
                {
                    await NavigationService.NavigateToHome();

                    await NavigationService.SelectedViewHome(typeof(AlarmView), LoadPage.OnAppering);
                }
                else if (NavigationService.CanGoBack)
                {
                    // With a back stack, returning home reloads the alarm list view model on
                    // appearing.
                    await NavigationService.GoToBackHome(LoadPage.OnAppering, typeof(AlarmViewModel));
                }
                else
                {
                    // With no back stack, the alarm tab is selected and, if the detail is shown
                    // modally, the modal page is popped as well.
                    await NavigationService.SelectedViewHome(typeof(AlarmView), LoadPage.OnAppering);
                    if (NavigationService.CanGoBackModal)
                    {
                        await NavigationService.CurrentPage.Navigation.PopModalAsync(true);
                    }
                }
            }
            catch (Exception ex)
            {
                // Navigation errors are reported and shown as a toast rather than rethrown, so
                // callers such as Initialize's catch block do not fail again.
                SendException(ex, true);
                ToastService.ShortAlert(ex.Message);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        private async Task AttendAlarm()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    await ShowProgressDialog();
                    AnalyticsSendEvent(Trace.USER, "AttendAlarm");
                    // An empty comment is replaced with a translated default before sending, so
                    // the text sent and later stored by CompleteDataEntity is that default.
                    if (string.IsNullOrEmpty(CommentAttend))
                    {
                        CommentAttend = TranslateService.Get("strCommentAttend");
                    }

                    // The result decides the branch: IsAttend with no message means this user's
                    // attend succeeded; IsAttend with a message means the alarm already has an
                    // attendant, named in the toast; otherwise the server is polled.
                    AlarmAttend = await alarmService.AttendAlarm(User.Security, AlarmDetailV2, CommentAttend);

                    if (AlarmAttend.IsAttend && string.IsNullOrEmpty(AlarmAttend.Message))
                    {
                        ToastService.ShortAlert(TranslateService.Get("strMessageAttend"));

                        // Both attended branches hide the button and copy the attend data into the
                        // local alarm so the screen updates without a reload.
                        ShowButton(AlarmAttend);
                        CompleteDataEntity(AlarmAttend);
                    }
                    else if (AlarmAttend.IsAttend && !string.IsNullOrEmpty(AlarmAttend.Message))
                    {
                        ToastService.ShortAlert($"{TranslateService.Get("strErrorAlarmAttended")} {AlarmAttend.User} {AlarmAttend.BusinessName}");

                        ShowButton(AlarmAttend);
                        CompleteDataEntity(AlarmAttend);
                    }
                    else
                    {
                        // Up to three fetches one second apart, stopping early once the server
                        // reports a user name on the status. Example: first fetch has no name
                        // (retry 1), second has one, so retry is set to 3 and the loop ends after
                        // two fetches. If no name arrives, the loop ends with no toast and the
                        // button unchanged.
                        try
                        {
                            const Int32 retries = 3;
                            int retry = 0;
                            while (retry < retries)
                            {
                                await Task.Delay(TimeSpan.FromSeconds(1));
                                // The fetch is awaited without blocking the calling thread, and
                                // a failure surfaces here as the original exception.
                                var result = await alarmService.GetAlarmById(AlarmDetailV2.Detail.First.AlarmId);
                                if (result != null)
                                {
                                    if (!String.IsNullOrEmpty(result.DetailStatus.UserName))
                                    {
                                        AlarmDetailV2 = result;

                                        ToastService.LongAlert($"{TranslateService.Get("strMessageAttended")} {result.DetailStatus.UserName}");

                                        IsVisibleButton = false;
                                        retry = retries;
                                    }
                                    else
                                    {
                                        retry++;
                                    }
                                }
                                else
                                {
                                    retry++;
                                }
                            }
                        }
                        catch (Exception)
                        {
                            ToastService.ShortAlert(TranslateService.Get("strErrorAttend"));
                        }
                    }
                }
                else
                {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                // Covers failures of the attend call itself and of the branches handling its
                // result.
                SendException(ex, ExceptionCode.ERROR_ATTEND_ALARM, true);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        /// <summary>
        /// Writes the attend result into the shown alarm's status, using the comment that was
        /// actually sent, which may be the default text.
        /// </summary>
        private void CompleteDataEntity(AlarmAttendModel attendAlarm)
        {
            AlarmDetailV2.DetailStatus.UserName = attendAlarm.User;
            AlarmDetailV2.DetailStatus.Status = AlarmStatus.Attend;
            AlarmDetailV2.DetailStatus.Comment = commentAttend;
            alarmDetailV2.DetailStatus.LastModified = attendAlarm.LastModified;
            ReasonSocial = attendAlarm.BusinessName;
        }

        /// <summary>
        /// Real-time variant: copies all four status fields from the message, comment included.
        /// </summary>
        private void CompleteDataEntity(AlarmAttendMessage attendAlarm)
        {
            AlarmDetailV2.DetailStatus.Status = attendAlarm.Status.Status;
            AlarmDetailV2.DetailStatus.UserName = attendAlarm.Status.UserName;
            AlarmDetailV2.DetailStatus.LastModified = attendAlarm.Status.LastModified;
            AlarmDetailV2.DetailStatus.Comment = attendAlarm.Status.Comment;
        }

        /// <summary>
        /// Errors are reported but not rethrown, so LoadData still goes on to compute
        /// IsVisibleDetail.
        /// </summary>
        private async Task GetAlarm(AlarmModelV2 alarmModelV2, string action)
        {
            AnalyticsSendEvent(Trace.USER, "GetAlarm");
            try
            {
                LoadAlarmModel(alarmModelV2);
                await LoadDataMap();
                ShowButton();
            }
            catch (Exception ex)
            {
                SendException(ex, false);
            }
        }

        private async Task GoToBack()
        {
            await NavigateAlarmView();
        }

        private void InitializeFields()
        {
            UserFullChangeState = TranslateService.Get("strUserChangeState");
            FirstAlarmText = TranslateService.Get("strFirstAlarmText");
            LastAlarmText = TranslateService.Get("strLastAlarmText");
        }

        private void LoadAlarmModel(AlarmModelV2 alarmModelV2)
        {
            AlarmDetailV2 = alarmModelV2;
        }

        private async Task LoadData(AlarmModelV2 alarmModelV2, string action)
        {
            if (NetworkService.IsNetworkAvailable)
            {
                await GetAlarm(alarmModelV2, action);
                // The detail panel starts open unless the alarm is closed; DetailStatus must be
                // non-null here.
                IsVisibleDetail = AlarmDetailV2 != null && !AlarmDetailV2.DetailStatus.Status.Equals(AlarmStatus.Closed);
            }
            else
            {
                // Offline, nothing is loaded and the modal page is closed instead.
                await NavigationService.GoBackModal();
            }
        }

        private async Task LoadDataMap()
        {
            if (AlarmDetailV2 != null)
            {
                // The map opens in view mode with monitoring permission for the current alarm.
                await MapView.Initialize(
                    new MapDto(
                        ActionMap.View,
                        AlarmDetailV2,
                        PermissionMap.Monitoring));
            }
        }

        /// <summary>
        /// Fetches the alarm, marks it read, then loads it; if the fetch returns null, ReadAlarm
        /// throws and Initialize's catch sends the user back to the list.
        /// </summary>
        private async Task LoadDataNotification(string alarmId)
        {
            AlarmModelV2 alarmNotification = await alarmService.GetAlarmById(alarmId);
            await ReadAlarm(alarmNotification);
            await LoadData(alarmNotification, "Default");
        }

        private async Task ReadAlarm(AlarmModelV2 alarm)
        {
            if (NetworkService.IsNetworkAvailable)
            {
                // The service is called only for unread alarms, and the flag it returns is stored
                // on the model.
                if (!alarm.Read)
                {
                    alarm.Read = await alarmService.ReadAlarm(User.Security, alarm);
                }
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        private async void RealTimeAlarmService_OnEventAlarmNew(object sender, AlarmModelV2 e)
        {
            // The map redraws only when the first alarm id differs from the previous event's; the
            // id is recorded after every event, whether or not it redrew.
            if (AlarmIdOld != e.Detail.Alarms.FirstOrDefault().AlarmId)
            {
                await LoadDataMap();
            }
            AlarmIdOld = e.Detail.Alarms.FirstOrDefault().AlarmId;
        }

        /// <summary>
        /// Only updates for the shown alarm count. Any status other than New hides the attend
        /// button. The alarm data is only updated when the screen was opened from a notification.
        /// </summary>
        private void RealTimeAlarmService_OnEventAlarmUpdate(object sender, AlarmAttendMessage e)
        {
            // Each shown alarm id is parsed as a Guid and looked up in the message; ids that do
            // not parse never match, and a null AlarmDetailV2 gives null, which is not true, so
            // the update is ignored.
            if (AlarmDetailV2?.Detail.Alarms.Any(a => Guid.TryParse(a.AlarmId, out var id) && e.Alarms.Contains(id)) != true)
            {
                return;
            }

            // Example: a message with status Attend sets the button hidden; only New shows it.
            IsVisibleButton = e.Status.Status == AlarmStatus.New;
            if (IsNotification)
            {
                CompleteDataEntity(e);
            }
        }

        private void ShowButton()
        {
            // Both the comment box and the button appear only for a New alarm whose
            // AttentionRequired is true; a null alarm hides both.
            IsVisibleAddComment = AlarmDetailV2 != null && AlarmDetailV2.DetailStatus.Status == AlarmStatus.New && AlarmDetailV2.AttentionRequired == true;
            IsVisibleButton = IsVisibleAddComment;
        }

        private void ShowButton(AlarmAttendModel attendAlarm)
        {
            // After an attend result only the button changes; the comment box keeps its
            // visibility.
            IsVisibleButton = !attendAlarm.IsAttend;
        }
        private void ShowDetail()
        {
            // Flips the detail panel each time the command runs, starting from the value LoadData
            // set.
            IsVisibleDetail = !IsVisibleDetail;
        }
    }
}
