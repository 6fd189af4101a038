using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Helpers;
using Alteza.Mobile.Cross.Providers.Dialog;
using Alteza.Mobile.Cross.Providers.Navigation;
using Alteza.Mobile.Cross.Providers.Network;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Providers.Progress;
using Alteza.Mobile.Cross.Providers.Toast;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.Services.Tracing;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Model.Base;
using Alteza.Mobile.Model.Login;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.Core.ViewModels.Base
{
    /// <summary>
    /// Base for every screen view model: it resolves shared services from the container, tracks the
    /// platform flags and reports exceptions and analytics under the current user's name.
    /// </summary>
    public class ViewModelBase : NotifyPropertyChange, Interfaces.IViewModelBase
    {
        private bool isBusy;
        private readonly ITraceService traceService;

        private string title = string.Empty;

        public bool Android { get; }
        public bool iOS { get; }

        public bool IsBusy
        {
            get => isBusy;
            set => SetPropertyValue(ref isBusy, value, nameof(IsBusy));
        }

        public string Title
        {
            get => title;
            set => SetPropertyValue(ref title, value, nameof(Title));
        }

        /// <summary>
        /// Reads and writes the shared user, so a change here is seen by every view model, not just
        /// this one.
        /// </summary>
        public UserModel User
        {
            get => SharedData.User;
            set => SharedData.User = value;
        }

        internal IDialogService DialogService { get; }
        internal INavigationService NavigationService { get; }
        internal INetworkService NetworkService { get; }
        internal IPhoneService PhoneService { get; }
        internal IProgressService ProgressService { get; private set; }
        internal IToastService ToastService { get; }
        internal ITranslateService TranslateService { get; }

        public ViewModelBase()
        {
            NavigationService = Startup.Resolve<INavigationService>();
            PhoneService = Startup.Resolve<IPhoneService>();
            DialogService = Startup.Resolve<IDialogService>();
            ProgressService = Startup.Resolve<IProgressService>();
            TranslateService = Startup.Resolve<ITranslateService>();
            NetworkService = Startup.Resolve<INetworkService>();
            ToastService = Startup.Resolve<IToastService>();
            traceService = Startup.Resolve<ITraceService>();

            // Each instance subscribes here and nothing shown unsubscribes, so every live view
            // model raises its own offline toast when connectivity drops.
            NetworkService.ConnectivityNetworkChanged += ConnectivityNetworkChanged;

            // Only one of the two flags is set, and both stay false on any other runtime platform.
            switch (Device.RuntimePlatform)
            {
                case Device.iOS:
                    iOS = true;
                    break;

                case Device.Android:
                    Android = true;
                    break;
            }
        }

        public virtual Task Initialize(object navigationData)
        {
            // Note: We return a Task even if we don't use the "spare parameter"
            return Task.FromResult(false);
        }

        /// <summary>
        /// Strips every "Model" and "View" substring, not just the suffix, so
        /// "AlarmDetailViewModel" becomes "AlarmDetail".
        /// </summary>
        public string ViewName => GetType().Name.Replace("Model", string.Empty).Replace("View", string.Empty);

        public void AnalyticsSendEvent(Trace action, string category)
        {
            traceService.AnalyticsSendEvent(action, category, User?.Security.UserName, CommonHelper.SplitPascalCase(ViewName));
        }

        public void AnalyticsSendEvent(Trace action, string category, Dictionary<string, string> data)
        {
            traceService.AnalyticsSendEvent(action, category, User?.Security.UserName, CommonHelper.SplitPascalCase(ViewName), data);
        }

        public void HideProgressDialog() => ProgressService.HideProgressDialog(false);

        public void SendException(Exception ex, bool notify = true)
        {
            NotifyException(ex, "strException", notify);
        }

        public void SendException(Exception ex, ExceptionCode exceptionCode, bool notify = true)
        {
            NotifyException(ex, "strException", notify, exceptionCode);
        }

        public void SendException(Exception ex, string resource, ExceptionCode exceptionCode)
        {
            NotifyException(ex, resource, true, exceptionCode);
        }

        /// <summary>
        /// The short delay gives the dialog time to appear before the caller starts its work.
        /// </summary>
        public async Task ShowProgressDialog()
        {
            string message = TranslateService.Get("strLoading");
            ProgressService.ShowProgressDialog(message);
            await Task.Delay(300);
        }

        public async Task ShowProgressDialog(TimeSpan timeSpan)
        {
            string message = TranslateService.Get("strLoading");
            ProgressService.ShowProgressDialog(message);
            await Task.Delay(timeSpan);
        }

        public async Task ShowProgressDialog(string resourceKey)
        {
            ProgressService.ShowProgressDialog(TranslateService.Get(resourceKey));
            await Task.Delay(1000);
        }

        /// <summary>
        /// Cancellations and aggregate exceptions are still traced but never shown to the user.
        /// </summary>
        private bool HasExceptionNotification(Type type)
        {
            switch (type)
            {
                case var _ when type == typeof(TaskCanceledException):
                case var _ when type == typeof(AggregateException):
                    return false;
            }
            return true;
        }

        private void NotifyException(Exception ex, string resource, bool notify, ExceptionCode exceptionCode = ExceptionCode.DEFAULT)
        {
            // Every exception is traced, whether or not a dialog follows.
            traceService.SendException(ex, User?.Security.UserName, ViewName, PhoneService);

            bool showNotification = HasExceptionNotification(ex.GetType());

            if (notify && showNotification)
            {
                // A non-default code is shown zero-padded to four digits, so code 7 reads "0007 -
                // " before the message.
                var prefix = exceptionCode.Equals(ExceptionCode.DEFAULT) ? "" : $"{(int)exceptionCode:D4} - ";

                // An empty second argument is passed to the dialog service along with the message.
                DialogService.ShowDialog(prefix + TranslateService.Get(resource), "");
            }
        }

        private void AnalyticsSendView()
        {
            traceService.SendView(CommonHelper.SplitPascalCase(GetType().Name.Replace("ViewModel", string.Empty)), User?.Security.UserName ?? "default");
        }

        private void ConnectivityNetworkChanged(object sender, ConnectivityChangedEventArgs e)
        {
            if (!NetworkService.IsNetworkAvailable)
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }
    }
}
