using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Microsoft.AppCenter.Crashes;
using Plugin.AzurePushNotification;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Providers.Navigation;
using Alteza.Mobile.Cross.Providers.Progress;
using Alteza.Mobile.Cross.Providers.Toast;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.ViewModels.SafetyRoute;
using Alteza.Mobile.Model.Notification;
using Xamarin.Forms;
using Device = Xamarin.Forms.Device;

namespace Alteza.Mobile.Cross.Providers.Notification;

/// <summary>
/// Routes push notifications: taps are filtered and forwarded through MessagingCenter, then handled
/// on the main thread by navigating to the screen named by the notification's action.
/// </summary>
public static class CrossNotification
{
    private const string ArriveNotification = "ArriveNotification";

    /// <summary>
    /// Placeholder alarm id; a notification carrying it is treated as having no real alarm.
    /// </summary>
    private const string DefaultAlarmId = "{idAlarm}";

    private const string MethodOpen = "OpenNotification";

    private const string Subscriber = "Notification";

    private static INavigationService navigationService;

    private static IProgressService progressService;

    private static IToastService toastService;

    private static ITranslateService translateService;

    /// <summary>
    /// Last alarm id that was opened, so a second tap on the same alarm does not navigate again.
    /// </summary>
    private static string alarmId = string.Empty;

    public static NotificationModel Notification { get; set; }

    public static void Current_OnNotificationOpened(object source,
    AzurePushNotificationResponseEventArgs e)
    {
        try
        {
            // Taps are ignored while no user is signed in, and Notification keeps its previous
            // value.
            if (SharedData.User != null)
            {
                Notification = MapNotification(e.Data);

                // A new, real alarm id wins over the action check; a repeated or placeholder id
                // falls through to the safety-route test.
                if (Notification.IdAlarm != alarmId && Notification.IdAlarm != DefaultAlarmId)
                {
                    alarmId = Notification.IdAlarm;
                    MessagingCenter.Send(Notification, MethodOpen);
                }
                else if (Notification.Action.ToLower() == "safetyrouteactivation")
                {
                    MessagingCenter.Send(Notification, MethodOpen);
                }
                else
                {
                    // Cleared so stale data is not read later when the tap led nowhere.
                    Notification = null;
                }
            }
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
        }
    }

    /// <summary>
    /// Arrivals are broadcast without any user or duplicate check, and a mapping error here is not
    /// caught.
    /// </summary>
    public static void Current_OnNotificationReceived(object source,
    AzurePushNotificationDataEventArgs e)
    {
        MessagingCenter.Send(MapNotification(e.Data), ArriveNotification);
    }

    /// <summary>
    /// Services must be resolved before the handlers are attached, since OpenNotification uses them
    /// as soon as a message arrives.
    /// </summary>
    internal static void Subscribe()
    {
        navigationService = Startup.Resolve<INavigationService>();
        toastService = Startup.Resolve<IToastService>();
        progressService = Startup.Resolve<IProgressService>();
        translateService = Startup.Resolve<ITranslateService>();
        CrossAzurePushNotification.Current.OnNotificationReceived += Current_OnNotificationReceived;
        CrossAzurePushNotification.Current.OnNotificationOpened += Current_OnNotificationOpened;
        MessagingCenter.Subscribe<NotificationModel>(Subscriber, MethodOpen, OpenNotification);
    }

    /// <summary>
    /// Calling Subscribe twice without UnSubscribe attaches the push handlers twice.
    /// </summary>
    internal static void UnSubscribe()
    {
        MessagingCenter.Unsubscribe<NotificationModel>(Subscriber, MethodOpen);
        CrossAzurePushNotification.Current.OnNotificationReceived -= Current_OnNotificationReceived;
        CrossAzurePushNotification.Current.OnNotificationOpened -= Current_OnNotificationOpened;
    }

    /// <summary>
    /// Keys are matched to NotificationModel properties without regard to case, after removing the
    /// "aps.alert." prefix; for example "aps.alert.Action" sets Action. Keys that match no property
    /// go into DataOption under their original name.
    /// </summary>
    private static NotificationModel MapNotification(IDictionary<string, object> data)
    {
        var fields = typeof(NotificationModel).GetRuntimeProperties().ToList();
        var model = new NotificationModel();

        foreach (var item in data)
        {
            var dataName = item.Key.Replace("aps.alert.", string.Empty).ToUpper();
            var property = fields.FirstOrDefault(a => a.Name.ToUpper() == dataName);

            if (property != null)
            {
                // SetValue throws when the value's type does not match the property; the calling
                // handler catches that.
                property.SetValue(model, item.Value);
            }
            else
            {
                // A duplicate key here makes Add throw, which aborts the whole mapping.
                model.DataOption.Add(item.Key, item.Value);
            }
        }

        return model;
    }

    private static void OpenNotification(NotificationModel notification)
    {
        try
        {
            // A missing notification or empty action sends the app back to the splash screen
            // instead.
            if (notification != null && !string.IsNullOrEmpty(notification.Action))
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    try
                    {
                        // The progress dialog is always hidden in finally, including when
                        // navigation throws.
                        progressService.ShowProgressDialog(translateService.Get("strLoading"));

                        switch (notification.Action.ToLower())
                        {
                            case "safetyrouteactivation":
                                await navigationService.NavigateTo<SafetyRouteConfigurationViewModel>(notification);
                                break;
                            case "alarmsplatform":
                                // An alarm notification without an id is ignored and only briefly
                                // shows the progress dialog.
                                if (!string.IsNullOrEmpty(notification.IdAlarm))
                                {
                                    await navigationService.NavigateModalPage<AlarmDetailViewModel>(notification);
                                }
                                break;
                        }
                    }
                    catch (Exception ex)
                    {
                        Crashes.TrackError(ex);
                        toastService.LongAlert(ex.Message);
                    }
                    finally
                    {
                        progressService.HideProgressDialog();
                        // Routed: a later start of the app must not take it for the notification
                        // that launched it (App.OnStart has read it by now on a cold start).
                        Notification = null;
                    }
                });
            }
            else
            {
                Device.BeginInvokeOnMainThread(async () =>
                {
                    await navigationService.NavigateTo<SplashViewModel>(LoadPage.OnAppering);
                });
            }
        }
        catch (Exception ex)
        {
            Crashes.TrackError(ex);
        }
    }
}
