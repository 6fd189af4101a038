using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Extensions;
using Alteza.Mobile.Cross.Services.Invoice;
using Alteza.Mobile.Cross.Services.Security;
using Alteza.Mobile.Cross.Services.ShowMessage;
using Alteza.Mobile.Cross.ViewModels.Base;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Invoice;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using static Xamarin.Essentials.Permissions;

namespace Alteza.Mobile.Cross.ViewModels
{
	/// <summary>
	/// Invoice summary tab: lists unpaid invoices, feeds the home badge, warns of suspension and
	/// starts payment for all invoices.
	/// </summary>
	public class InvoiceResumeViewModel : ViewModelBase, IHomeContent, IWarningSuspended
	{
		private readonly IInvoiceService invoiceService;
		private readonly IShowMessageService showMessageService;

		private StateAccountModel account;
		public StateAccountModel Account { get => account; set => SetPropertyValue(ref account, value); }

		private Color badgeColor;
		public Color BadgeColor { get => badgeColor; set => SetPropertyValue(ref badgeColor, value); }

		private int badgeCount;
		public int BadgeCount
		{
			get { return badgeCount; }
			set { badgeCount = value; SetPropertyValue(ref badgeCount, value); }
		}

		private bool canPay;
		public bool CanPay
		{
			get { return canPay; }
			set { SetPropertyValue(ref canPay, value); }
		}

		private bool error;
		public bool Error { get => error; set => SetPropertyValue(ref error, value); }

		private bool errorServerInvoices;
		public bool ErrorServerInvoices { get => errorServerInvoices; set => SetPropertyValue(ref errorServerInvoices, value); }

		private ObservableCollection<InvoiceModel> invoices;
		public ObservableCollection<InvoiceModel> Invoices
		{
			get { return invoices; }
			set { invoices = value; SetPropertyValue(ref invoices, value); }
		}

		private string invoiceTitle;
		public string InvoiceTitle { get => invoiceTitle; set => SetPropertyValue(ref invoiceTitle, value); }

		public ISettings Settings { get; set; }

		private bool showWarning;
		public bool ShowWarning
		{
			get { return showWarning; }
			set { SetPropertyValue(ref showWarning, value); }
		}

		public double TotalInvoices { get; set; }

		private string warningText;
		public string WarningText
		{
			get { return warningText; }
			set { SetPropertyValue(ref warningText, value); }
		}

		public InvoiceResumeViewModel(ISettings settings, IInvoiceService invoiceService, IShowMessageService showMessageService)
		{
			Settings = settings;
			this.invoiceService = invoiceService;
			this.showMessageService = showMessageService;
			// Starts empty so the title count and CanPay checks have a collection before the first
			// load.
			Invoices = new ObservableCollection<InvoiceModel>();
			InvoiceTitle = TranslateService.Get("strInvoice");
			BadgeCount = 0;
			BadgeColor = Color.White;
		}

		public ICommand GoToContactCommand => new RelayCommandAsync(GoToContact);

		public ICommand GoToFaqsCommand => new RelayCommand(GoToFaqs);

		public ICommand GoToHistoryInvoicesCommand => new RelayCommand(GoToHistoryInvoices);

		public ICommand GoToInvoicesCommand => new RelayCommandAsync(GoToInvoices);

		public ICommand GoToPaymentMethodsCommand => new RelayCommandAsync(GoToPaymentMethods);

		public ICommand GoToPlaceToPayCommand => new RelayCommand(GoToPlaceToPay);

		public ICommand GoToPlaceToPayInvoiceResumeCommand => new RelayCommandAsync(GoToPlaceToPayInvoiceResume);

		public ICommand LoadDataCommand => new RelayCommandAsync(LoadDataCmd);

		public ICommand RefreshCommand => new RelayCommandAsync(RefreshInvoices);

		/// <summary>
		/// Badge count is the number of invoices returned; a null account or list counts as zero,
		/// and red is used only for a count above zero.
		/// </summary>
		public async Task GetBadgeInvoices()
		{
			if (NetworkService.IsNetworkAvailable)
			{
				StateAccountModel account = await invoiceService.GetBadgeInvoices(User.CountryId, User.Security);

				BadgeCount = account?.Invoices?.Count() ?? 0;
				BadgeColor = BadgeCount > 0 ? Color.Red : Color.White;
			}
			else
			{
				ToastService.ShortAlert(TranslateService.Get("strOffline"));
			}
		}

		/// <summary>
		/// ErrorServerInvoices is set both when offline and when the request fails; Error only on a
		/// failure.
		/// </summary>
		public async Task GetInvoices()
		{
			ErrorServerInvoices = false;

			var showMessage = new ShowMessageModel();
			if (NetworkService.IsNetworkAvailable)
			{
				try
				{
					// Hidden up front so a failed load never leaves an earlier warning showing.
					ShowWarning = false;
					Account = await invoiceService.GetInvoices(User.CountryId, User.Security);
					if (Account != null)
					{
						// A null list keeps the previous Invoices and CanPay values.
						if (Account.Invoices != null)
						{
							Invoices = Account.Invoices;
							// Payment is allowed only when there are invoices and none is already
							// pending.
							CanPay = Invoices.Any() && !Invoices.Any(p => p.IsPending);
						}

						InvoiceTitle = $"{TranslateService.Get("strInvoice")} ({Invoices.Count})";
						var paymentAction = await Account.ServiceSuspensionAnalyzer();
						if (paymentAction.ShowWarning)
						{
							showMessage = await showMessageService.GetShowMessage("suspension", User.Security);
						}

						// A warning appears only when the analyzer asks for one and the
						// "suspension" message is visible.
						ShowWarning = paymentAction.ShowWarning ? showMessage.IsVisible : paymentAction.ShowWarning;
						WarningText = paymentAction.Warning;
					}

					Error = false;
				}
				catch (Exception ex)
				{
					ErrorServerInvoices = true;
					Error = true;
					SendException(ex, false);
				}
			}
			else
			{
				ErrorServerInvoices = true;
			}
		}

		/// <summary>
		/// Resolves the security service on every call.
		/// </summary>
		public bool HasPermissionView()
		{
			var security = Startup.Resolve<ISecurityService>();
			return security.HasPermissions<InvoiceResumeViewModel>(this, User.Security, SharedData.MenuItems);
		}

		public async Task OnAppearing()
		{
			await LoadResum();
		}

		private async Task GoToContact()
		{
			AnalyticsSendEvent(Trace.Click, nameof(GoToContact));
			await NavigationService.NavigateTo<ContactViewModel>(Enum.LoadPage.OnAppering);
		}

		private void GoToFaqs()
		{
			AnalyticsSendEvent(Trace.Click, nameof(GoToFaqs));
			PhoneService.OpenUri(Settings.Services.PlaceToPayFaqs);
		}

		private void GoToHistoryInvoices()
		{
			try
			{
				if (NetworkService.IsNetworkAvailable)
				{
					AnalyticsSendEvent(Trace.Click, nameof(GoToHistoryInvoices));
					var uri = Settings.Services.PlaceToPayHistory + User.BusinessName;
					PhoneService.OpenUri(uri);
				}
				else
				{
					ToastService.ShortAlert(TranslateService.Get("strOffline"));
				}
			}
			catch (Exception ex)
			{
				SendException(ex);
			}
		}

		private async Task GoToInvoices()
		{
			try
			{
				if (NetworkService.IsNetworkAvailable)
				{
					AnalyticsSendEvent(Trace.Click, nameof(GoToInvoices));
					await ShowProgressDialog();
					await NavigationService.NavigateTo<InvoicesViewModel>();
				}
				else
				{
					ToastService.ShortAlert(TranslateService.Get("strOffline"));
				}
			}
			catch (Exception ex)
			{
				SendException(ex);
			}
			finally
			{
				HideProgressDialog();
			}
		}

		private async Task GoToPaymentMethods()
		{
			try
			{
				AnalyticsSendEvent(Trace.Click, nameof(GoToPaymentMethods));
				await NavigationService.NavigateTo<PaymentMethodsViewModel>();
			}
			catch (Exception ex)
			{
				SendException(ex);
			}
		}

		private void GoToPlaceToPay()
		{
			PhoneService.OpenUri(Settings.Services.PlaceToPay);
		}

		/// <summary>
		/// The progress dialog stays up for a fixed 4000 ms after the payment page is requested.
		/// </summary>
		private async Task GoToPlaceToPayInvoiceResume()
		{
			if (NetworkService.IsNetworkAvailable)
			{
				await ShowProgressDialog();
				await GoWebView();
				await Task.Delay(4000);
				AnalyticsSendEvent(Trace.Click, "PayAllBilling");
				HideProgressDialog();
			}
			else
			{
				ToastService.ShortAlert(TranslateService.Get("strOffline"));
			}
		}

		private async Task GoWebView()
		{
			try
			{
				await ShowProgressDialog();
				// Pays every invoice of the account in one request; Account must have been loaded
				// first.
				var payment = await invoiceService.ResolverUrlPayment(Account, Account.Invoices, User.Security);
				if (payment != null)
				{
					if (!string.IsNullOrEmpty(payment.ProcessUrl))
					{
						await NavigationService.NavigateTo<PlaceToPayViewModel>(payment.ProcessUrl);
					}
					else
					{
						DialogService.ShowDialog(payment.Status.Message, "");
					}
				}
				else
				{
					DialogService.ShowDialog(TranslateService.Get("strDiagFailedRequest"), "");
				}
			}
			catch (Exception ex)
			{
				SendException(ex);
			}
			finally
			{
				HideProgressDialog();
			}
		}

		private async Task LoadDataCmd()
		{
			await LoadResum();
		}

		/// <summary>
		/// Clears Error first so a retry hides the previous failure. Canceled requests are reported
		/// with the false flag; other errors use the default.
		/// </summary>
		private async Task LoadResum()
		{
			try
			{
				Error = false;
				if (NetworkService.IsNetworkAvailable)
				{
					await ShowProgressDialog();
					await GetInvoices();
				}
				else
				{
					ToastService.ShortAlert(TranslateService.Get("strOffline"));
				}
			}
			catch (TaskCanceledException ex)
			{
				Error = true;
				SendException(ex, false);
			}
			catch (Exception ex)
			{
				Error = true;
				SendException(ex);
			}
			finally
			{
				HideProgressDialog();
			}
		}

		/// <summary>
		/// Does not check the network itself; GetInvoices marks the server error when offline.
		/// </summary>
		private async Task RefreshInvoices()
		{
			try
			{
				await ShowProgressDialog();
				await GetInvoices();
			}
			catch (Exception ex)
			{
				SendException(ex);
			}
			finally
			{
				HideProgressDialog();
			}
		}
	}
}
