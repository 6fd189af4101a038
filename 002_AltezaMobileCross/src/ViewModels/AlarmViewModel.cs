using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Services.Alarm;
using Alteza.Mobile.Cross.Services.BoundedContext;
using Alteza.Mobile.Cross.Services.Feedback;
using Alteza.Mobile.Cross.Services.Security;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model.Alarm;
using Alteza.Mobile.Model.Enumerations;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static Alteza.Mobile.Cross.ViewModels.HomeViewModel;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    ///     The Alarm ViewModel.
    /// </summary>
    /// <seealso cref="Alteza.Mobile.Cross.Core.ViewModels.Base.ViewModelBase" />
    /// <seealso cref="Alteza.Mobile.Cross.ViewModels.Interfaces.IHomeContent" />
    public class AlarmViewModel : ViewModelBase, IHomeContent
    {
        /// <summary>
        /// Key name kept as a constant string; nothing in this class reads it.
        /// </summary>
        private const string ArriveNotification = nameof(ArriveNotification);
        private readonly IAlarmService alarmService;
        private readonly IFeedbackService feedbackService;
        private readonly IRealTimeAlarmService realTimeAlarmService;
        private readonly IUserService userService;
        private string AlarmIdOld;
        private ObservableCollection<AlarmModelV2> alarms;
        private Color badgeAlarmColor;
        private int badgeAlarmCount;
        private Color badgeAlarmTextColor;
        private bool error;
        private bool hasAlarm;
        private bool isFeedback;
        private bool loadingPage;
        private string selectedColor;
        private string userFullChangeState;
        /// <summary>
        ///     Initializes a new instance of the <see cref="AlarmViewModel" /> class.
        /// </summary>
        public AlarmViewModel(IAlarmService alarmService, IUserService userService, IRealTimeAlarmService realTimeAlarmService, IFeedbackService feedbackService)
        {
            this.alarmService = alarmService;
            this.userService = userService;
            this.realTimeAlarmService = realTimeAlarmService;
            this.feedbackService = feedbackService;

            // Starts true so the empty-list state is not shown before the first load completes.
            HasAlarm = true;
            SelectItemCommand = new Command<ItemTappedEventArgs>(SelectItemCmdAsync);
            // Badge colors are derived from BadgeAlarmCount, which is 0 here, so both start
            // transparent.
            ManagedColorBadge();
            ManagedTextColorBadge();
            InitializeFields();
            // Handlers are attached for the life of this instance and are never detached in this
            // class, so live alarms keep arriving even while another home view is shown.
            this.realTimeAlarmService.OnEventAlarmNew += RealTimeAlarmService_OnEventAlarmNew;
            this.realTimeAlarmService.OnEventAlarmUpdate += RealTimeAlarmService_OnEventAlarmUpdate;
        }
        /// <summary>
        ///     Gets or sets the alarms.
        /// </summary>
        /// <value>
        ///     The alarms.
        /// </value>
        public ObservableCollection<AlarmModelV2> Alarms
        {
            get => this.alarms;
            set => SetPropertyValue(ref this.alarms, value);
        }
        /// <summary>
        ///     Gets or sets the badge alarm color.
        /// </summary>
        /// <value>
        ///     The badge alarm color.
        /// </value>
        public Color BadgeAlarmColor
        {
            get => this.badgeAlarmColor;
            set => SetPropertyValue(ref this.badgeAlarmColor, value);
        }
        /// <summary>
        ///     Gets or sets the badge alarm count.
        /// </summary>
        /// <value>
        ///     The badge alarm count.
        /// </value>
        public int BadgeAlarmCount
        {
            get => this.badgeAlarmCount;
            set => SetPropertyValue(ref this.badgeAlarmCount, value);
        }
        /// <summary>
        ///     Gets or sets the color of the badge alarm text.
        /// </summary>
        /// <value>
        ///     The color of the badge alarm text.
        /// </value>
        public Color BadgeAlarmTextColor
        {
            get => this.badgeAlarmTextColor;
            set => SetPropertyValue(ref this.badgeAlarmTextColor, value);
        }
        /// <summary>
        ///     Gets or sets a value indicating whether this <see cref="AlarmViewModel" /> is error.
        /// </summary>
        /// <value>
        ///     <c>true</c> if error; otherwise, <c>false</c>.
        /// </value>
        public bool Error
        {
            get => this.error;
            set => SetPropertyValue(ref this.error, value);
        }
        /// <summary>
        ///     Gets or sets a value indicating whether this has alarm.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this has alarm; otherwise, <c>false</c>.
        /// </value>
        public bool HasAlarm
        {
            get => this.hasAlarm;
            set => SetPropertyValue(ref this.hasAlarm, value);
        }
        /// <summary>
        ///     Gets or sets a value indicating whether this instance is feedback.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is feedback; otherwise, <c>false</c>.
        /// </value>
        public bool IsFeedback
        {
            get => this.isFeedback;
            set => SetPropertyValue(ref this.isFeedback, value);
        }
        /// <summary>
        ///     Gets or sets a value indicating whether [loading page].
        /// </summary>
        /// <value>
        ///     <c>true</c> if [loading page]; otherwise, <c>false</c>.
        /// </value>
        public bool LoadingPage
        {
            get => this.loadingPage;
            set => SetPropertyValue(ref this.loadingPage, value);
        }
        /// <summary>
        ///     Gets or sets the color of the selected.
        /// </summary>
        /// <value>
        ///     The color of the selected.
        /// </value>
        public string SelectedColor
        {
            get => this.selectedColor;
            set => SetPropertyValue(ref this.selectedColor, value);
        }
        /// <summary>
        ///     Gets or sets the select item command.
        /// </summary>
        /// <value>
        ///     The select item command.
        /// </value>
        public ICommand SelectItemCommand { get; set; }
        /// <summary>
        ///     Gets or sets the name of the user and describing the state.
        /// </summary>
        /// <value>
        ///     The name of the user and describing the state.
        /// </value>
        public string UserFullChangeState
        {
            get => this.userFullChangeState;
            set => SetPropertyValue(ref this.userFullChangeState, value);
        }
        /// <summary>
        ///     Gets or sets the type of the view.
        /// </summary>
        /// <value>
        ///     The type of the view.
        /// </value>
        public ViewType View { get; set; }
        /// <summary>
        ///     Gets the delete command.
        /// </summary>
        /// <value>
        ///     The delete command.
        /// </value>
        public ICommand DeleteCommand => new RelayCommandAsync<AlarmModelV2>(DeleteCmd);
        /// <summary>
        ///     Gets the load data command.
        /// </summary>
        /// <value>
        ///     The load data command.
        /// </value>
        public ICommand LoadDataCommand => new RelayCommandAsync(LoadDataCmd);
        /// <summary>
        ///     Gets the refresh alarm command.
        /// </summary>
        /// <value>
        ///     The refresh alarm command.
        /// </value>
        public ICommand RefreshAlarmCommand => new RelayCommandAsync(RefreshAlarm);
        /// <summary>
        ///     Gets the alarm list.
        /// </summary>
        /// <returns></returns>
        public async Task GetAlarms()
        {
            try
            {
                // Offline, the current Alarms list is left as it is and only Error and a toast
                // report the state.
                if (NetworkService.IsNetworkAvailable)
                {
                    // The service result replaces the whole collection, so bindings see a new
                    // ObservableCollection rather than item changes.
                    this.Alarms = await alarmService.GetAlarms(User);

                    // A null result is treated as "no alarms" without setting Error, unlike the
                    // offline and exception paths.
                    if (Alarms != null)
                    {
                        this.HasAlarm = this.Alarms.Any();
                        this.Error = false;
                    }
                    else
                    {
                        this.HasAlarm = false;
                    }
                }
                else
                {
                    this.Error = true;
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }

                // The list has just been loaded, so unseen-alarm counting restarts from zero on
                // every load attempt, online or not.
                this.BadgeAlarmCount = 0;
            }
            catch (Exception e)
            {
                this.HasAlarm = false;
                this.Error = true;
                // Passing false is used for background failures here, as in the real-time
                // handlers, unlike the user-driven paths that call SendException(e).
                this.SendException(e, false);
            }
        }
        /// <summary>
        ///     Determines whether this instance has permission view.
        /// </summary>
        /// <returns>
        ///   <c>true</c> if this instance has access; otherwise, <c>false</c>.
        /// </returns>
        public bool HasPermissionView()
        {
            return Startup.Resolve<ISecurityService>().HasPermissions(this, User.Security, SharedData.MenuItems);
        }
        /// <summary>
        ///     Initializes the view model with the navigation data.
        /// </summary>
        /// <returns></returns>
        public override async Task Initialize(object navigationData)
        {
            try
            {
                // Only LoadPage.OnAppering triggers a reload; other LoadPage values and other
                // navigation data are ignored.
                if (navigationData is LoadPage type)
                {
                    switch (type)
                    {
                        case LoadPage.OnAppering:
                            await RefreshAlarm();
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                this.SendException(e, ExceptionCode.ERROR_APPLY_FILTERS);
            }
        }
        /// <summary>
        ///     Loads the popup nps.
        /// </summary>
        /// <returns></returns>
        public Task LoadPopupNps()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                // The prompt runs on the UI thread and is not awaited, so OnAppearing continues
                // loading alarms while the feedback question is pending.
                Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // Navigation to feedback happens only when the service answers true.
                        var response = await feedbackService.AskUser(User.Security, this.User.Security.UserName, Modules.Alarm);

                        if (response)
                        {
                            await NavigationService.NavigateTo<FeedbackViewModel>(Modules.Alarm);
                        }
                    }
                    catch (Exception e)
                    {
                        this.SendException(e, false);
                    }
                });
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
            // The returned task completes at once; errors inside the posted delegate are reported
            // there and never reach the caller.
            return Task.CompletedTask;
        }
        /// <summary>
        ///     Manageds the color badge.
        /// </summary>
        public void ManagedColorBadge()
        {
            // Red only while there are unseen alarms; 0 hides the badge by making it transparent.
            this.BadgeAlarmColor = BadgeAlarmCount > 0 ? Color.Red : Color.Transparent;
        }
        /// <summary>
        ///     Manageds the text color badge.
        /// </summary>
        public void ManagedTextColorBadge()
        {
            // Kept in step with ManagedColorBadge so the badge text disappears together with its
            // background.
            this.BadgeAlarmTextColor = BadgeAlarmCount > 0 ? Color.White : Color.Transparent;
        }
        /// <summary>
        ///     Called when [appearing].
        /// </summary>
        /// <returns></returns>
        public async Task OnAppearing()
        {
            try
            {
                // The feedback prompt is queued before the progress dialog, so it does not wait
                // for the alarm load.
                await LoadPopupNps();
                // Resetting the count before recoloring makes the badge go transparent when the
                // page is shown.
                ClearProperties();
                await ShowProgressDialog();
                ManagedColorBadge();
                ManagedTextColorBadge();
                await GetAlarms();
            }
            catch (Exception e)
            {
                this.SendException(e);
                this.HasAlarm = false;
                this.Error = true;
            }
            finally
            {
                HideProgressDialog();
            }
        }
        /// <summary>
        ///     Clears the properties.
        /// </summary>
        private void ClearProperties()
        {
            this.Error = false;
            this.BadgeAlarmCount = 0;
        }
        /// <summary>
        ///     Deletes the command.
        /// </summary>
        /// <param name="alarm">The alarm.</param>
        /// <returns></returns>
        private async Task DeleteCmd(AlarmModelV2 alarm)
        {
            try
            {
                await ShowProgressDialog();

                // The server is told the group's last alarm, then the list is reloaded from it.
                await alarmService.DeleteAlarm(User.Security, alarm.Detail.Last.AlarmId);
                await RefreshAlarm();
                ToastService.ShortAlert(TranslateService.Get("strDeleted"));
            }
            catch (Exception e)
            {
                this.SendException(e);
                this.HasAlarm = false;
                this.Error = true;
            }
            finally
            {
                HideProgressDialog();
            }
        }
        /// <summary>
        ///     Initializes the fields.
        /// </summary>
        private void InitializeFields()
        {
            this.UserFullChangeState = TranslateService.Get("strUserChangeState");
        }
        /// <summary>
        ///     Loads the data command.
        /// </summary>
        /// <returns></returns>
        private async Task LoadDataCmd()
        {
            try
            {
                await ShowProgressDialog();
                await GetAlarms();
            }
            finally
            {
                HideProgressDialog();
            }
        }
        /// <summary>
        ///     Reads the alarm.
        /// </summary>
        /// <param name="alarm">The alarm.</param>
        /// <returns></returns>
        private async Task ReadAlarm(AlarmModelV2 alarm)
        {
            if (NetworkService.IsNetworkAvailable)
            {
                // Skips the service call for alarms already read, so reopening one costs no
                // request.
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
        /// <summary>
        ///     [EN] Occurs when raise an event for a new alarm that has been received.<br></br>
        ///     [ES] Evento generado al recibir una nueva alarma.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="AlarmModelV2" /> instance containing the event data.</param>
        private void RealTimeAlarmService_OnEventAlarmNew(object sender, AlarmModelV2 e)
        {
            bool isGrouped = false;

            try
            {
                // A new event carrying the same first child AlarmId as the previous one is
                // dropped, so repeated deliveries of one alarm are counted once. e.Detail.Alarms
                // must hold at least one item or this line throws and the event is reported
                // instead.
                if (AlarmIdOld != e.Detail.Alarms.FirstOrDefault().AlarmId)
                {
                    // Only when the alarm view is the current home content is the list edited;
                    // otherwise only the badge count grows and the list is refreshed on the next
                    // load.
                    if (HomeViewModel.CurrentViewModel is AlarmViewModel)
                    {
                        // Alarms with the same ServiceCode and Description are grouped into one
                        // parent: its child count grows and its fields take the new event's
                        // values.
                        foreach (AlarmModelV2 alarm in Alarms)
                        {
                            if (alarm.ServiceCode == e.ServiceCode && alarm.Description == e.Description)
                            {
                                alarm.ServiceCode = e.ServiceCode;
                                alarm.QuantityChild++;
                                alarm.Description = e.Description;
                                alarm.Address = e.Address;
                                alarm.AttentionRequired = e.AttentionRequired;
                                alarm.EventDate = e.EventDate;
                                alarm.Priority = e.Priority;
                                alarm.Read = false;
                                alarm.TypeId = e.TypeId;
                                alarm.Detail.Last = e.Detail.Last;

                                // Keeps the earliest child as First before the new child is
                                // appended, so First is set once and later events change only
                                // Last.
                                if (alarm.Detail.First == null)
                                {
                                    alarm.Detail.First = (AlarmFirst)alarm.Detail.Alarms.First();
                                }
                                // Every matching parent receives the child, so isGrouped becomes
                                // true if any one matched.
                                alarm.Detail.Alarms.Add(e.Detail.Alarms.FirstOrDefault());
                                alarm.DetailStatus = e.DetailStatus;
                                isGrouped = true;
                            }
                        }

                        if (!isGrouped)
                        {
                            this.Alarms.Add(e);
                            // The second ordering is the primary key: items end sorted by Priority
                            // ascending, and within equal priority by EventDate newest first
                            // (OrderBy is stable). Replacing the collection raises a property
                            // change for the list.
                            this.Alarms = new ObservableCollection<AlarmModelV2>(Alarms.OrderByDescending(x => x.EventDate).OrderBy(x => x.Priority).ToList());
                        }
                    }
                    else
                    {
                        // Each ungrouped or grouped arrival counts once while another view is
                        // shown; GetAlarms and ClearProperties reset it to 0.
                        this.BadgeAlarmCount++;
                        ManagedColorBadge();
                        ManagedTextColorBadge();
                    }
                }

                // Recorded even when the view was not current, so the same alarm arriving twice is
                // not counted twice in the badge.
                AlarmIdOld = e.Detail.Alarms.FirstOrDefault().AlarmId;

                if (this.Alarms != null)
                {
                    this.HasAlarm = this.Alarms.Any();
                }
            }
            catch (Exception ex)
            {
                this.SendException(ex, false);
            }
        }
        /// <summary>
        ///     [EN] Occurs when raise an event for to update a received alarm.
        ///     [ES] Evento generado al recibir un actualización a una alarma.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="AlarmAttendMessage" /> instance containing the event data.</param>
        private void RealTimeAlarmService_OnEventAlarmUpdate(object sender, AlarmAttendMessage e)
        {
            try
            {
                // Finds the first parent that has a child whose AlarmId, parsed as a Guid, is
                // listed in e.Alarms. A child id that is not a valid Guid throws and the update is
                // reported instead.
                var atention = this.Alarms.SelectMany(p => p.Detail.Alarms, (parent, child) => new { Alarm = parent, ChildAlarmId = child.AlarmId })
                                          .Where(s => e.Alarms.Any(x => x == new Guid(s.ChildAlarmId))).FirstOrDefault();


                if (atention != null)
                {
                    // Nothing changes when the status is already the same, so repeated updates do
                    // not rewrite the status details.
                    if (e.Status.Status != atention.Alarm.DetailStatus.Status)
                    {
                        atention.Alarm.DetailStatus.Status = e.Status.Status;
                        atention.Alarm.DetailStatus.UserName = e.Status.UserName;
                        atention.Alarm.DetailStatus.LastModified = e.Status.LastModified;
                        atention.Alarm.DetailStatus.Comment = e.Status.Comment;

                        if (e.Status.Status == AlarmStatus.Attended)
                        {
                            // Attended alarms leave the list at once instead of waiting for the
                            // next load.
                            this.Alarms.Remove(atention.Alarm);
                        }
                    }
                }

                // Alarms must not be null here; if no load has run, this throws and is reported by
                // the catch below.
                this.HasAlarm = Alarms.Any();
            }
            catch (Exception ex)
            {
                this.SendException(ex, false);
            }
        }
        /// <summary>
        ///     Refreshes the alarm.
        /// </summary>
        /// <returns></returns>
        private async Task RefreshAlarm()
        {
            try
            {
                this.IsBusy = true;
                await GetAlarms();
            }
            finally
            {
                IsBusy = false;
            }
        }
        /// <summary>
        ///     Selects the item command.
        /// </summary>
        /// <param name="e">The <see cref="ItemTappedEventArgs" /> instance containing the event data.</param>
        /// <returns></returns>
#pragma warning disable IDE1006 // Estilos de nombres
        private async void SelectItemCmdAsync(ItemTappedEventArgs e)
#pragma warning restore IDE1006 // Estilos de nombres
        {
            try
            {
                // Taps while a selection is in progress are ignored, so one tap cannot open two
                // detail pages.
                if (!IsBusy)
                {
                    this.IsBusy = true;

                    if (NetworkService.IsNetworkAvailable)
                    {
                        AnalyticsSendEvent(Trace.Information, "AlarmDetail");

                        object item = e.Item;

                        if (item is AlarmModelV2 alarm)
                        {
                            // The alarm is marked read before navigating, so the detail page
                            // receives the updated Read flag.
                            await ReadAlarm(alarm);
                            await NavigationService.NavigateTo<AlarmDetailViewModel>(alarm);
                        }
                    }
                    else
                    {
                        ToastService.ShortAlert(TranslateService.Get("strOffline"));
                    }
                }

                // Not in a finally: the catch below also resets IsBusy, so an exception does not
                // leave later taps ignored.
                this.IsBusy = false;
            }
            catch (Exception ex)
            {
                this.IsBusy = false;
                this.SendException(ex);
                this.HasAlarm = false;
                this.Error = true;
            }
        }
    }
}
