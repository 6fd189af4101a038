using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Services.Alarm;
using Alteza.Mobile.Cross.Services.Home;
using Alteza.Mobile.Cross.ViewModels.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Alteza.Mobile.Cross.ViewModels
{
	/// <summary>
	/// Hosts the home screen tabs: records which tab view model is current, keeps the real-time
	/// alarm connection up and refreshes the invoice and alarm badges on every tab change.
	/// </summary>
	public class HomeViewModel : ViewModelBase
	{
		public static object CurrentViewModel { get; set; }

		/// <summary>
		/// Static, so it is shared by every instance and reset to empty each time a HomeViewModel
		/// is constructed.
		/// </summary>
		public static List<string> Types { get; set; }

		public IHomeService HomeService { get; set; }

		public ViewType View { get; set; }

		public ViewType ViewLast { get; set; }

		public enum ViewType { View, VehicleView, SettingView, MapLocationView, InvoiceResumeView, AlarmView }

		private readonly IRealTimeAlarmService _realTimeAlarmService;

		public HomeViewModel()
		{
			// A resolve failure is reported and swallowed, leaving HomeService or the alarm
			// service null for later calls.
			try
			{
				Types = new List<string>();
				HomeService = Startup.Resolve<IHomeService>();
				_realTimeAlarmService = Startup.Resolve<IRealTimeAlarmService>();
			}
			catch (Exception ex)
			{
				SendException(ex);
			}
		}

		public async Task<List<Page>> LoadPages()
		{
			return await HomeService.GetPagesByCountry(User.CountryId);
		}

		/// <summary>
		/// Only contexts implementing IHomeContent are handled; any other object is ignored without
		/// error.
		/// </summary>
		public async Task LoadView(object context)
		{
			try
			{
				if (context is IHomeContent generalContent)
				{
					CurrentViewModel = context;
					View = GetView(context.GetType());
					AnalyticsSendEvent(Enum.Trace.Navigation, $"GoToView{View.ToString().Replace("View", string.Empty)}");

					// Not awaited, so the badge refresh runs alongside the rest of the tab switch
					// and its failures never reach this catch.
					LoadInformationBadgeInvoice(View).ConfigureAwait(false);

					EnableRealTime();
					// Must run after View is set, because it records the new tab as ViewLast for
					// the next switch.
					SetBadgeAlarm(View);

					switch (View)
					{
						// The invoice tab does not get OnAppearing here.
						case ViewType.InvoiceResumeView:
							break;
						// Vehicle and setting tabs load only on their first visit; later visits
						// reuse what was loaded.
						case ViewType.VehicleView:
						case ViewType.SettingView:
							await AddType(context, generalContent);
							break;
						default:
							await generalContent.OnAppearing();
							break;
					}
				}
			}
			catch (Exception ex)
			{
				SendException(ex);
			}
		}

		/// <summary>
		/// Keyed by type name, so OnAppearing runs once per view model type until Types is
		/// recreated. The name is added only after OnAppearing completes, so a throw there allows a
		/// retry on the next visit.
		/// </summary>
		private static async Task AddType(object context, IHomeContent homeContent)
		{
			if (!Types.Contains(context.GetType().Name))
			{
				await homeContent.OnAppearing();
				Types.Add(context.GetType().Name);
			}
		}

		private async Task<bool> Connect()
		{
			try
			{
				await _realTimeAlarmService.Connect();
			}
			catch (Exception ex)
			{
				SendException(ex, false);
			}

			// Reports the state after the attempt, so a failed connect returns false instead of
			// throwing.
			return _realTimeAlarmService.IsConnected;
		}

		/// <summary>
		/// Connects on the main thread without awaiting it, so the tab switch is not held up by the
		/// connection.
		/// </summary>
		private void EnableRealTime()
		{
			if (!_realTimeAlarmService.IsConnected)
			{
				Device.BeginInvokeOnMainThread(async () =>
				{
					try
					{
						var result = await Connect();
						if (result)
						{
							// Registration is started and not awaited.
							_realTimeAlarmService.Register(User.Security.UserName).ConfigureAwait(false);
						}
					}
					catch (Exception ex)
					{
						SendException(ex, false);
					}
				});
			}
		}

		/// <summary>
		/// Any type not listed maps to the generic View value.
		/// </summary>
		private ViewType GetView(Type type)
		{
			var view = ViewType.View;

			if (type == typeof(VehicleViewModel))
				view = ViewType.VehicleView;
			else if (type == typeof(InvoiceResumeViewModel))
				view = ViewType.InvoiceResumeView;
			else if (type == typeof(SettingViewModel))
				view = ViewType.SettingView;
			else if (type == typeof(MapLocationViewModel))
				view = ViewType.MapLocationView;
			else if (type == typeof(AlarmViewModel))
				view = ViewType.AlarmView;

			return view;
		}

		/// <summary>
		/// Both branches set the badge to white; only leaving the invoice tab fetches a fresh
		/// count.
		/// </summary>
		private async Task<Task> LoadInformationBadgeInvoice(ViewType type)
		{
			if (HomeService.InvoiceResumeView.HasPermissionView())
			{
				if (type == ViewType.InvoiceResumeView)
				{
					HomeService.InvoiceResumeView.BadgeColor = Color.White;
				}
				else
				{
					HomeService.InvoiceResumeView.BadgeColor = Color.White;
					await Device.InvokeOnMainThreadAsync(async () =>
					{
						try
						{
							await HomeService.InvoiceResumeView.GetBadgeInvoices();
						}
						catch (Exception ex)
						{
							SendException(ex, false);
						}
					});
				}
			}

			return Task.CompletedTask;
		}

		/// <summary>
		/// Clears the alarm badge when the user leaves the alarm tab, not when entering it, so
		/// alarms seen on that tab stop counting.
		/// </summary>
		private void SetBadgeAlarm(ViewType type)
		{
			if (ViewLast == ViewType.AlarmView)
			{
				HomeService.AlarmView.BadgeAlarmCount = 0;
				HomeService.AlarmView.ManagedColorBadge();
				HomeService.AlarmView.ManagedTextColorBadge();
			}

			ViewLast = type;
		}
	}
}
