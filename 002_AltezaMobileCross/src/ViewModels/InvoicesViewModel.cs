using Plugin.Multilingual;
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Extensions;
using Alteza.Mobile.Cross.Resources;
using Alteza.Mobile.Cross.Services.Invoice;
using Alteza.Mobile.Cross.Services.ShowMessage;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Contact;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Invoice;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels
{
    /// <summary>
    /// View model for the invoice list: loads the account state and its invoices, shows a
    /// suspension warning, and adds up the checked invoices for online payment.
    /// </summary>
    public class InvoicesViewModel : ViewModelBase, IEventPage, IWarningSuspended
    {
        private readonly IInvoiceService invoiceService;
        private readonly IShowMessageService showMessageService;
        private StateAccountModel account;
        private bool canPay;
        private ContactModel contact;
        private bool error;
        private bool hasInvoice;
        private ObservableCollection<InvoiceModel> invoices;
        private bool isRefreshing;
        private bool showWarning;
        private double totalPay;
        private string warningText;

        public StateAccountModel Account
        {
            get { return account; }
            set { SetPropertyValue(ref account, value); }
        }

        public bool CanPay
        {
            get { return canPay; }
            set { SetPropertyValue(ref canPay, value); }
        }

        public ContactModel Contact
        {
            get { return contact; }
            set { SetPropertyValue(ref contact, value); }
        }

        /// <summary>
        /// Set to true only when navigating to an invoice detail and never reset here, so once set
        /// it stays true for the lifetime of this instance.
        /// </summary>
        public bool CountNavigate { get; private set; }

        public bool Error
        {
            get { return error; }
            set { SetPropertyValue(ref error, value); }
        }

        public bool HasInvoices
        {
            get { return hasInvoice; }
            set { SetPropertyValue(ref hasInvoice, value); }
        }

        public ObservableCollection<InvoiceModel> Invoices
        {
            get { return invoices; }
            set { SetPropertyValue(ref invoices, value); }
        }

        public bool IsRefreshing
        {
            get { return isRefreshing; }
            set { SetPropertyValue(ref isRefreshing, value); }
        }

        public ISettings Settings { get; set; }

        public bool ShowWarning
        {
            get { return showWarning; }
            set { SetPropertyValue(ref showWarning, value); }
        }

        public double TotalPay
        {
            get { return totalPay; }
            set { SetPropertyValue(ref totalPay, value); }
        }

        public string WarningText
        {
            get { return warningText; }
            set { SetPropertyValue(ref warningText, value); }
        }

        /// <summary>
        /// Every read of a command property builds a new command instance, so bindings that read it
        /// twice get different objects.
        /// </summary>
        public ICommand CheckedInvoiceCommand
        {
            get { return new RelayCommand<InvoiceModel>(CheckedInvoice); }
        }

        public ICommand GoToPlaceToPayCommand
        {
            get { return new RelayCommand(GoToPlaceToPay); }
        }

        public ICommand GoToPlaceToPayInvoiceCheckListCommand
        {
            get { return new RelayCommandAsync(GoToPlaceToPayInvoiceCheckList); }
        }

        public ICommand LoadDataCommand
        {
            get { return new RelayCommandAsync(LoadDataCmd); }
        }

        public ICommand OnImageButtonCommand
        {
            get { return new RelayCommandAsync<InvoiceModel>(OnImageButtonClicked); }
        }

        public ICommand RefreshCommand
        {
            get { return new RelayCommandAsync(RefreshInvoices); }
        }

        public ICommand SelectedInvoiceCommand
        {
            get { return new Command<ItemTappedEventArgs>(SelectInvoice); }
        }

        /// <summary>
        /// HasInvoices starts true so the empty-list state does not flash before the first load
        /// finishes.
        /// </summary>
        public InvoicesViewModel(ISettings settings,
            IInvoiceService invoiceService,
            IShowMessageService showMessageService)
        {
            Settings = settings;
            HasInvoices = true;
            this.invoiceService = invoiceService;
            this.showMessageService = showMessageService;
        }

        /// <summary>
        /// Reloads the account and invoices, and resets the payment selection. When offline it only
        /// shows a toast; the previous data and selection stay as they were, and Error is still
        /// cleared.
        /// </summary>
        public async Task LoadContent()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    ShowMessageModel showMessage = new ShowMessageModel();
                    ShowWarning = false;
                    // Cleared before the call so the view shows no invoices while the request is
                    // in flight. When the account comes back null, HasInvoices stays false.
                    HasInvoices = false;
                    Account = await invoiceService.GetInvoices(User.CountryId, User.Security);

                    if (Account != null)
                    {
                        var result = await PaymentExtends.ServiceSuspensionAnalyzer(Account);

                        if (result.ShowWarning)
                        {
                            // The server-side message only controls visibility. The warning text
                            // itself always comes from the analyzer result.
                            showMessage = await showMessageService.GetShowMessage(
                                "suspension",
                                User.Security);
                        }
                        // The warning shows only when the analyzer asks for it and the
                        // "suspension" message is visible. Otherwise it is false, because
                        // result.ShowWarning is false in that branch.
                        ShowWarning = result.ShowWarning ? showMessage.IsVisible : result.ShowWarning;
                        WarningText = result.Warning;

                        if (Account?.Invoices != null)
                        {
                            Invoices = Account.Invoices;
                        }
                        else
                        {
                            Invoices = new ObservableCollection<InvoiceModel>();
                        }
                        // When the account has no invoice list, Invoices becomes an empty list so
                        // the empty state is shown.
                        HasInvoices = Invoices.Any();
                    }
                    // Any earlier checkbox selection is dropped on reload, so the pay state and
                    // total start again at zero. The invoice objects may still carry IsChecked
                    // from the server data.
                    CanPay = false;
                    TotalPay = 0;
                }
                else
                {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
                Error = false;
            }
            catch (Exception ex)
            {
                Error = true;
                SendException(ex, false);
            }
            finally
            {
                // Hides the dialog even though this method never shows one, because the callers
                // (refresh and commands) show it before calling here.
                HideProgressDialog();
            }
        }

        public Task OnAppering()
        {
            return LoadContent();
        }

        /// <summary>
        /// Toggles one invoice and recomputes both totals over the whole list. For example, with
        /// checked values of 120.5 and 79.5, TotalPay is 200 and CanPay is true.
        /// </summary>
        private void CheckedInvoice(InvoiceModel invoice)
        {
            invoice.IsChecked = !invoice.IsChecked;
            CanPay = Invoices.Any(p => p.IsChecked == true);
            TotalPay = Invoices.Where(p => p.IsChecked == true).Sum(p => p.Value);
        }

        /// <summary>
        /// Opens the general payment site from settings, without selecting any invoices.
        /// </summary>
        private void GoToPlaceToPay()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                AnalyticsSendEvent(Trace.CustomEvent, nameof(ActionType.GoToPlaceToPay));
                PhoneService.OpenUri(Settings.Services.PlaceToPay);
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        private async Task GoToPlaceToPayInvoiceCheckList()
        {
            if (NetworkService.IsNetworkAvailable)
            {
                try
                {
                    await ShowProgressDialog();
                    await GoWebView();
                    // The fixed 4-second wait keeps the progress dialog up after navigation
                    // returns, before the analytics event and before the dialog is hidden.
                    await Task.Delay(4000);
                    AnalyticsSendEvent(Trace.NavigationEvent, nameof(ActionType.GoToPlaceToPayInvoiceCheckList));
                }
                catch (Exception ex)
                {
                    SendException(ex, true);
                }
                finally
                {
                    HideProgressDialog();
                }
            }
            else
            {
                ToastService.ShortAlert(TranslateService.Get("strOffline"));
            }
        }

        /// <summary>
        /// Asks the service for a payment URL for the checked invoices. With an empty ProcessUrl,
        /// the server status message is shown instead of navigating, and a null result gives a
        /// generic failure dialog.
        /// </summary>
        private async Task GoWebView()
        {
            try
            {
                if (NetworkService.IsNetworkAvailable)
                {
                    var result = await invoiceService.ResolverUrlPayment(Account,
                        Invoices.Where(p => p.IsChecked == true).ToList(), User.Security);

                    if (result != null)
                    {
                        if (string.IsNullOrEmpty(result.ProcessUrl))
                        {
                            DialogService.ShowDialog(result.Status.Message);
                        }
                        else
                        {
                            await NavigationService.NavigateTo<PlaceToPayViewModel>(result.ProcessUrl);
                        }
                    }
                    else
                    {
                        DialogService.ShowDialog(TranslateService.Get("strDiagFailedRequest"));
                    }
                }
                else
                {
                    ToastService.ShortAlert(TranslateService.Get("strOffline"));
                }
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
            finally
            {
                // This hides the progress dialog before the caller's 4-second delay, so the
                // caller's own hide runs a second time.
                HideProgressDialog();
            }
        }

        private Task LoadDataCmd()
        {
            return LoadContent();
        }

        private async Task OnImageButtonClicked(InvoiceModel invoice)
        {
            try
            {
                await ShowProgressDialog();
                AnalyticsSendEvent(Trace.UserEvent, "Download Bill");
                await Browser.OpenAsync(invoice.PublicDisplay);
            }
            catch (Exception ex)
            {
                SendException(ex, true);
            }
            finally
            {
                HideProgressDialog();
            }
        }

        /// <summary>
        /// Refresh sets Error again here, but LoadContent catches its own exceptions, so the catch
        /// below only sees failures from the progress dialog or property setters.
        /// </summary>
        private async Task RefreshInvoices()
        {
            try
            {
                await ShowProgressDialog();
                IsRefreshing = true;
                Error = false;
                await LoadContent();
            }
            catch (Exception ex)
            {
                Error = true;
                SendException(ex, true);
            }
            finally
            {
                // IsRefreshing must be reset in finally so the pull-to-refresh spinner stops even
                // after a failure.
                IsRefreshing = false;
                HideProgressDialog();
            }
        }

        /// <summary>
        /// async void because Xamarin Command takes an Action, so exceptions must be caught inside.
        /// Taps on items that are not InvoiceModel are ignored.
        /// </summary>
        private async void SelectInvoice(ItemTappedEventArgs e)
        {
            var item = e.Item;
            if (item is InvoiceModel invoice)
            {
                try
                {
                    if (NetworkService.IsNetworkAvailable)
                    {
                        AnalyticsSendEvent(Trace.NavigationEvent, nameof(ActionType.ViewDetail));
                        await ShowProgressDialog();
                        var invoiceDetailDto = new InvoiceDetailDto
                        {
                            Invoice = invoice,
                            Account = Account
                        };
                        // Marks that a detail page was opened, just before the navigation starts.
                        CountNavigate = true;
                        await NavigationService.NavigateTo<InvoiceDetailViewModel>(invoiceDetailDto);
                    }
                    else
                    {
                        ToastService.ShortAlert(TranslateService.Get("strOffline"));
                    }
                }
                catch (Exception ex)
                {
                    SendException(ex, true);
                }
                finally
                {
                    HideProgressDialog();
                }
            }
        }
    }
}
