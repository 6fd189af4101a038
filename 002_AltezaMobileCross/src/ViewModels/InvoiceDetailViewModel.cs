/*
 * Drives an invoice detail screen. Initialize takes the invoice passed in through navigation and,
 * when the device is online, asks the invoice's suspension analyzer whether a warning applies. A
 * remote show-message entry then decides whether that warning is actually displayed. The commands
 * tie buttons to opening FAQ, history and payment pages, resolving a payment URL into an in-app
 * payment view, and opening a bill link. Most actions first check the network and show an offline
 * toast if it is unavailable.
 */
using Alteza.Mobile.Cross.Command;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Enum;
using Alteza.Mobile.Cross.Extensions;
using Alteza.Mobile.Cross.Services.Invoice;
using Alteza.Mobile.Cross.Services.ShowMessage;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using Alteza.Mobile.Model;
using Alteza.Mobile.Model.Configuration;
using Alteza.Mobile.Model.Dto;
using Alteza.Mobile.Model.Invoice;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using static Xamarin.Essentials.Permissions;

namespace Alteza.Mobile.Cross.ViewModels
{
	public class InvoiceDetailViewModel : ViewModelBase, IWarningSuspended
	{
		private readonly IInvoiceService InvoiceService;
		private readonly IShowMessageService showMessageService;
		private InvoiceDetailDto invoiceDetailDto;
		public InvoiceDetailDto InvoiceDetail { get => invoiceDetailDto; set => SetPropertyValue(ref invoiceDetailDto, value); }
		public ISettings Settings { get; set; }

		private bool showWarning;
		public bool ShowWarning { get => showWarning; set => SetPropertyValue(ref showWarning, value); }

		private string warningText;
		public string WarningText { get => warningText; set => SetPropertyValue(ref warningText, value); }

		public InvoiceDetailViewModel(ISettings settings, IInvoiceService invoiceService, IShowMessageService showMessageService)
		{
			Settings = settings;
			InvoiceService = invoiceService;
			this.showMessageService = showMessageService;
			// The view stays busy until Initialize receives an InvoiceDetailDto; null or any other
			// navigation data leaves IsBusy true.
			IsBusy = true;
		}

		/// <summary>
		/// Each read of a command property builds a new command instance.
		/// </summary>
		public ICommand GoToFaqsCommand => new RelayCommand(GoToFaqs);

		public ICommand GoToHistoryInvoicesCommand => new RelayCommand(GoToHistoryInvoices);

		public ICommand GoToPlaceToPayCommand => new RelayCommand(GoToPlaceToPay);

		public ICommand GoToPlaceToPayInvoiceDetailCommand => new RelayCommandAsync(GoToPlaceToPayInvoiceDetail);

		public ICommand OnImageButtonCommand => new RelayCommandAsync<string>(OnImageButtonClicked);

		public override async Task Initialize(object navigationData)
		{
			var showMessage = new ShowMessageModel();

			if (navigationData != null)
			{
				if (navigationData is InvoiceDetailDto invoiceDetail)
				{
					InvoiceDetail = invoiceDetail;

					if (NetworkService.IsNetworkAvailable)
					{
						// The analyzer result supplies both the warning flag and its text.
						var paymentAction = await invoiceDetail.Invoice.ServiceSuspensionAnalyzer();
						if (paymentAction.ShowWarning)
						{
							showMessage = await showMessageService.GetShowMessage("suspension", User.Security);
						}

						// Visible only if both the analyzer and the "suspension" message entry
						// agree. For example, analyzer true and IsVisible false hides the warning,
						// and analyzer false always hides it.
						ShowWarning = paymentAction.ShowWarning ? showMessage.IsVisible : paymentAction.ShowWarning;
						WarningText = paymentAction.Warning;
					}
					else
					{
						ToastService.ShortAlert(TranslateService.Get("strOffline"));
					}

					IsBusy = false;
				}
			}
		}

		private void GoToFaqs()
		{
			AnalyticsSendEvent(Trace.Click, nameof(GoToFaqs));
			PhoneService.OpenUri(Settings.Services.PlaceToPayFaqs);
		}

		private void GoToHistoryInvoices()
		{
			if (NetworkService.IsNetworkAvailable)
			{
				AnalyticsSendEvent(Trace.Click, nameof(GoToHistoryInvoices));
				// The business name is appended directly to the configured base address, with no
				// separator added.
				var uri = Settings.Services.PlaceToPayHistory + User.BusinessName;
				PhoneService.OpenUri(uri);
			}
			else
			{
				ToastService.ShortAlert(TranslateService.Get("strOffline"));
			}
		}

		private void GoToPlaceToPay()
		{
			if (NetworkService.IsNetworkAvailable)
			{
				PhoneService.OpenUri(Settings.Services.PlaceToPay);
			}
			else
			{
				ToastService.ShortAlert(TranslateService.Get("strOffline"));
			}
		}

		private async Task GoToPlaceToPayInvoiceDetail()
		{
			if (NetworkService.IsNetworkAvailable)
			{
				await ShowProgressDialog();
				// GoWebViewDetail shows the progress dialog and hides it in its own finally block.
				// This caller then waits 4000 ms before logging the event and hiding the dialog
				// again.
				await GoWebViewDetail();
				await Task.Delay(4000);
				AnalyticsSendEvent(Trace.Click, "PayDetail");
				HideProgressDialog();
			}
			else
			{
				ToastService.ShortAlert(TranslateService.Get("strOffline"));
			}
		}

		private async Task GoWebViewDetail()
		{
			try
			{
				if (NetworkService.IsNetworkAvailable)
				{
					await ShowProgressDialog();
					// A null result means the request failed. A result with an empty ProcessUrl
					// shows its status message instead.
					var payment = await InvoiceService.ResolverUrlPayment(InvoiceDetail.Account, InvoiceDetail.Invoice, User.Security);
					if (payment != null)
					{
						if (!string.IsNullOrEmpty(payment.ProcessUrl))
						{
							await NavigationService.NavigateTo<PlaceToPayViewModel>(payment.ProcessUrl);
							// The invoice is marked pending only after navigation to the payment
							// view completes.
							InvoiceDetail.Invoice.IsPending = true;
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

		private async Task OnImageButtonClicked(string publicDisplay)
		{
			try
			{
				AnalyticsSendEvent(Trace.Action, "Download Bill");
				// The bound string is used as the URL to open.
				await Browser.OpenAsync(publicDisplay, BrowserLaunchMode.SystemPreferred);
			}
			catch (Exception ex)
			{
				SendException(ex);
			}
		}
	}
}
