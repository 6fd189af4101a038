using Autofac;
using Autofac.Builder;
using Alteza.Mobile.Cross.Cache;
using Alteza.Mobile.Cross.Core.ViewModels.Base;
using Alteza.Mobile.Cross.Facade;
using Alteza.Mobile.Cross.Providers.Dialog;
using Alteza.Mobile.Cross.Providers.Map;
using Alteza.Mobile.Cross.Providers.Network;
using Alteza.Mobile.Cross.Providers.Phone;
using Alteza.Mobile.Cross.Providers.Translate;
using Alteza.Mobile.Cross.Services.Alarm;
using Alteza.Mobile.Cross.Services.Analytics;
using Alteza.Mobile.Cross.Services.BoundedContext;
using Alteza.Mobile.Cross.Services.Contact;
using Alteza.Mobile.Cross.Services.Feature;
using Alteza.Mobile.Cross.Providers.Navigation;
using Alteza.Mobile.Cross.Services.Feedback;
using Alteza.Mobile.Cross.Services.Home;
using Alteza.Mobile.Cross.Services.Invoice;
using Alteza.Mobile.Cross.Services.Menu;
using Alteza.Mobile.Cross.Services.Notification;
using Alteza.Mobile.Cross.Services.PaymentMethods;
using Alteza.Mobile.Cross.Services.Preference;
using Alteza.Mobile.Cross.Services.Security;
using Alteza.Mobile.Cross.Services.SafetyRoute;
using Alteza.Mobile.Cross.Services.Setting;
using Alteza.Mobile.Cross.Services.ShowMessage;
using Alteza.Mobile.Cross.Services.Start;
using Alteza.Mobile.Cross.Services.Tracing;
using Alteza.Mobile.Cross.Services.UnitMeasure;
using Alteza.Mobile.Cross.Services.Trip;
using Alteza.Mobile.Cross.Services.TrafficControl;
using Alteza.Mobile.Cross.Services.Vehicle;
using Alteza.Mobile.Cross.ViewModels;
using Alteza.Mobile.Infrastructure.Repositories.Analytics;
using Alteza.Mobile.Infrastructure.Repositories.BoundedContext;
using Alteza.Mobile.Infrastructure.Repositories.Command;
using Alteza.Mobile.Infrastructure.Repositories.Contact;
using Alteza.Mobile.Infrastructure.Repositories.Counter;
using Alteza.Mobile.Infrastructure.Repositories.Fuel;
using Alteza.Mobile.Infrastructure.Repositories.Features;
using Alteza.Mobile.Infrastructure.Repositories.Feedback;
using Alteza.Mobile.Infrastructure.Repositories.Invoice;
using Alteza.Mobile.Infrastructure.Repositories.Location;
using Alteza.Mobile.Infrastructure.Repositories.Menu;
using Alteza.Mobile.Infrastructure.Repositories.Notification;
using Alteza.Mobile.Infrastructure.Repositories.Alarm;
using Alteza.Mobile.Infrastructure.Repositories.Payment;
using Alteza.Mobile.Infrastructure.Repositories.PaymentMethods;
using Alteza.Mobile.Infrastructure.Repositories.Preference;
using Alteza.Mobile.Infrastructure.Repositories.RealTime;
using Alteza.Mobile.Infrastructure.Repositories.Security;
using Alteza.Mobile.Infrastructure.Repositories.ShowMessage;
using Alteza.Mobile.Infrastructure.Repositories.SafetyRoute;
using Alteza.Mobile.Infrastructure.Repositories.Setting;
using Alteza.Mobile.Infrastructure.Repositories.Start;
using Alteza.Mobile.Infrastructure.Repositories.Trips;
using Alteza.Mobile.Infrastructure.Repositories.UnitMeasure;
using Alteza.Mobile.Infrastructure.Repositories.TrafficControl;
using Alteza.Mobile.Infrastructure.Repositories.VehicleRoute;
using System;
using System.Reflection;
using Alteza.Mobile.Model.Configuration;

namespace Alteza.Mobile.Cross
{
    /// <summary>
    /// START CONFIGURATION PROJECT
    /// </summary>
    public static class Startup
    {
        #region Configurar Objetos
        /// <summary>
        /// Registrations go into this builder until BuildContainer runs. Anything added afterwards
        /// never reaches Container.
        /// </summary>
        public static ContainerBuilder Builder { get; private set; }
        /// <summary>
        /// Container stays null until BuildContainer is called. Both Resolve overloads use it
        /// directly, so calling them earlier throws a NullReferenceException.
        /// </summary>
        public static IContainer Container { get; private set; }

        /// <summary>
        /// Register in Autofac
        /// </summary>
        static Startup()
        {
            // The static constructor runs once, on first use of any Startup member. All
            // registrations below therefore exist before a caller's own Register call can add to
            // the builder.
            Builder = new ContainerBuilder();

            // The settings object is created once and handed to Autofac as an instance, so every
            // consumer of ISettings shares that same object.
            LoadConfiguration();

            // The scan covers the assembly that defines ViewModelBase. View models in other
            // assemblies must be registered explicitly.
            var assembly = typeof(ViewModelBase).Assembly;

            // Every type whose name ends in "ViewModel" is registered as its own type, with a new
            // instance per resolve. The two Except calls keep the scan from registering those
            // types, so the explicit registrations below alone decide their lifetime.
            Builder.RegisterAssemblyTypes(assembly)
                   .Where(t => t.Name.EndsWith("ViewModel"))
                   .Except<VehicleDetailViewModel>()
                   .Except<CommandLocationViewModel>();

            // ViewModel
            Builder.RegisterType<CommandLocationViewModel>().SingleInstance();
            // VehicleDetailViewModel is registered outside the scan with the same per-resolve
            // lifetime, so each resolve gets a fresh instance.
            Builder.RegisterType<VehicleDetailViewModel>();

            //Services
            Builder.RegisterType<TranslateService>().As<ITranslateService>();
            // Unless marked SingleInstance, each registration here gives a new instance per
            // resolve, so per-instance state is not shared between consumers.
            Builder.RegisterType<DialogService>().As<IDialogService>();
            Builder.RegisterType<NetworkService>().As<INetworkService>();
            Builder.RegisterType<PhoneService>().As<IPhoneService>();
            Builder.RegisterType<MapService>().As<IMapService>();
            Builder.RegisterType<PushNotificationService>().As<IPushNotificationService>();
            // The cache and navigation services are single instances, so every screen sees the
            // same cache contents and the same navigation state.
            Builder.RegisterType<CacheService>().As<ICacheService>().SingleInstance();
            Builder.RegisterType<NavigationService>().As<INavigationService>().SingleInstance();
            Builder.RegisterType<AnalyticsService>().As<IAnalyticsService>();
            Builder.RegisterType<SecurityService>().As<ISecurityService>();
            Builder.RegisterType<CounterService>().As<ICounterService>();
            Builder.RegisterType<SettingService>().As<ISettingService>();
            Builder.RegisterType<PreferenceService>().As<IPreferenceService>();
            Builder.RegisterType<UnitMeasureService>().As<IUnitMeasureService>();
            Builder.RegisterType<StartService>().As<IStartService>();
            Builder.RegisterType<ContactService>().As<IContactService>();
            Builder.RegisterType<NotificationSettingService>().As<INotificationSettingService>();
            Builder.RegisterType<AlarmService>().As<IAlarmService>();
            Builder.RegisterType<NotificationSettingService>().As<INotificationSettingService>();
            Builder.RegisterType<PaymentMethodsService>().As<IPaymentMethodsService>();
            Builder.RegisterType<InvoiceService>().As<IInvoiceService>();
            Builder.RegisterType<LocationService>().As<ILocationService>();
            Builder.RegisterType<CommandService>().As<ICommandService>();
            // The real-time services are single instances, so every consumer shares one object and
            // any state it holds.
            Builder.RegisterType<RealTimeService>().As<IRealTimeService>().SingleInstance();
            Builder.RegisterType<RealTimeAlarmService>().As<IRealTimeAlarmService>().SingleInstance();
            Builder.RegisterType<FuelLevelService>().As<IFuelLevelService>();
            Builder.RegisterType<TrafficControlService>().As<ITrafficControlService>();
            Builder.RegisterType<HomeService>().As<IHomeService>();
            Builder.RegisterType<VehicleRouteService>().As<IVehicleRouteService>();
            Builder.RegisterType<FeedbackService>().As<IFeedbackService>();
            Builder.RegisterType<GooglePlacesService>().As<IGooglePlacesService>();
            Builder.RegisterType<RouteHistoryService>().As<IRouteHistoryService>();
            Builder.RegisterType<GoogleRouteService>().As<IGoogleRouteService>();
            Builder.RegisterType<SynchronizedService>().As<ISynchronizedService>();
            Builder.RegisterType<TraceService>().As<ITraceService>();
            Builder.RegisterType<AnnotationService>().As<IAnnotationService>();
            Builder.RegisterType<UserService>().As<IUserService>();
            Builder.RegisterType<MenuCountryService>().As<IMenuCountryService>();
            Builder.RegisterType<FeatureService>().As<IFeatureService>();
            Builder.RegisterType<ShowMessageService>().As<IShowMessageService>();
            Builder.RegisterType<SafetyRouteService>().As<ISafetyRouteService>();
            Builder.RegisterType<UserContactService>().As<IUserContactService>();

            // Facade
            Builder.RegisterType<TurnOffFacade>().As<ITurnOffFacade>().SingleInstance();
            // The command facades are single instances. Any per-resolve services they take in
            // their constructors are created once and kept for the container's lifetime.
            Builder.RegisterType<TurnOnFacade>().As<ITurnOnFacade>().SingleInstance();
            Builder.RegisterType<InterrogateFacade>().As<IInterrogateFacade>().SingleInstance();

            // Repositories
            Builder.RegisterType<SecurityRepository>().As<ISecurityRepository>();
            // Repositories are all per-resolve, so each service that resolves a repository gets
            // its own instance.
            Builder.RegisterType<AnalyticsRepository>().As<IAnalyticsRepository>();
            Builder.RegisterType<CounterRepository>().As<ICounterRepository>();
            Builder.RegisterType<SettingRepository>().As<ISettingRepository>();
            Builder.RegisterType<PreferenceRepository>().As<IPreferenceRepository>();
            Builder.RegisterType<UnitMeasureRepository>().As<IUnitMeasureRepository>();
            Builder.RegisterType<StartRepository>().As<IStartRepository>();
            Builder.RegisterType<ContactRepository>().As<IContactRepository>();
            Builder.RegisterType<LocationRepository>().As<ILocationRepository>();
            Builder.RegisterType<FuelRepository>().As<IFuelRepository>();
            Builder.RegisterType<TrafficControlRepository>().As<ITrafficControlRepository>();
            Builder.RegisterType<CommandRepository>().As<ICommandRepository>();
            Builder.RegisterType<NotificationSettingRepository>().As<INotificationSettingRepository>();
            Builder.RegisterType<AlarmRepository>().As<IAlarmRepository>();
            Builder.RegisterType<InvoiceRepository>().As<IInvoiceRepository>();
            Builder.RegisterType<PaymentRepository>().As<IPaymentRepository>();
            Builder.RegisterType<RealTimeRepository>().As<IRealTimeRepository>();
            Builder.RegisterType<RealTimeAlarmRepository>().As<IRealTimeAlarmRepository>();
            Builder.RegisterType<VehicleRouteRepository>().As<IVehicleRouteRepository>();
            Builder.RegisterType<FeedbackRepository>().As<IFeedbackRepository>();
            Builder.RegisterType<GooglePlacesRepository>().As<IGooglePlacesRepository>();
            Builder.RegisterType<RouteHistoryRepository>().As<IRouteHistoryRepository>();
            Builder.RegisterType<GoogleRouteRepository>().As<IGoogleRouteRepository>();
            Builder.RegisterType<AnnotationRepository>().As<IAnnotationRepository>();
            Builder.RegisterType<UserRepository>().As<IUserRepository>();
            Builder.RegisterType<PushNotificationRepository>().As<IPushNotificationRepository>();
            Builder.RegisterType<MenuCountryRepository>().As<IMenuCountryRepository>();
            Builder.RegisterType<FeatureRepository>().As<IFeatureRepository>();
            Builder.RegisterType<ShowMessageRepository>().As<IShowMessageRepository>();
            Builder.RegisterType<SafetyRouteRepository>().As<ISafetyRouteRepository>();
            Builder.RegisterType<SafetyRouteTipsRepository>().As<ISafetyRouteTipsRepository>();
            Builder.RegisterType<UserContactRepository>().As<IUserContactRepository>();
        }

        /// <summary>
        /// Register Object
        /// </summary>
        /// <typeparam name="TImplementation">Class</typeparam>
        public static void Register<TImplementation>()
        {
            // Registers the type as itself with a new instance per resolve. It only takes effect
            // if called before BuildContainer.
            Builder.RegisterType<TImplementation>();
        }

        /// <summary>
        /// Register Object with interfaces
        /// </summary>
        /// <typeparam name="TInterface">Interface Class</typeparam>
        /// <typeparam name="TImplementation">Class</typeparam>
        public static void Register<TInterface, TImplementation>()
            where TInterface : class
            where TImplementation : class
        {
            // Exposes TImplementation only as TInterface, so resolving TImplementation directly
            // fails. A later registration of the same interface becomes the default one resolved.
            // It has effect only before BuildContainer.
            Builder.RegisterType<TImplementation>().As<TInterface>();
        }

        /// <summary>
        /// Builds the container from everything registered so far. Repeat calls are ignored, so the
        /// first call fixes the set of registrations.
        /// </summary>
        public static void BuildContainer()
        {
            // The null check keeps Build from running twice on the same builder.
            if (Container == null)
                Container = Builder.Build(ContainerBuildOptions.None);
        }

        /// <summary>
        /// Resolve instance object
        /// </summary>
        /// <typeparam name="T">Class</typeparam>
        /// <returns>Instance</returns>
        public static T Resolve<T>() where T : class
        {
            // Requires BuildContainer to have run. Throws if T, or any dependency in its
            // constructor chain, is not registered.
            return Container.Resolve<T>();
        }

        /// <summary>
        /// Resolve instance object
        /// </summary>
        /// <param name="type">Type</param>
        /// <returns>Instance</returns>
        public static object Resolve(Type type)
        {
            // Same precondition as the generic overload. Returns object, so the caller must cast
            // it to the type it asked for.
            return Container.Resolve(type);
        }
        #endregion

        /// <summary>
        /// Load Setting
        /// </summary>
        private static void LoadConfiguration()
        {
            // SingleInstance is set explicitly. RegisterInstance already gives one shared object,
            // so this does not change behaviour.
            Builder.RegisterInstance<ISettings>(new Settings())
                   .SingleInstance();
        }
    }
}
