/*
 * Builds the Autofac setup for the app: the constructor runs every registration, so building an
 * instance gives a container that can resolve the HTTP and background job pipeline, login and
 * token services, settings, cache, navigation, logging and the view models and pages.
 * Registrations with no lifetime set produce a new object on each resolve, while those marked
 * single instance are shared for the container's life. Navigation rests on one NavigationPage
 * whose root is the dashboard page, and INavigation is taken from it. Many view models and pages
 * get a null typed parameter for data a caller would otherwise supply.
 */
using Autofac;
using GartaTro.API;
using GartaTro.Auth;
using GartaTro.BackgroundJobs;
using GartaTro.Services;
using IdentityModel.OidcClient.Browser;
using Xamarin.Forms;
using GartaTro.Core;
using GartaTro.ViewModels;
using GartaTro.Logger;
using GartaTro.Modules;
using System.Collections.Generic;
using GartaTro.Cache;
using GartaTro.Models;
using System.Net.Http;
using GartaTro.Views.BLEDevice;
using GartaTro.ModuleLogsOfflineConverter;
using GartaTro.Views;

namespace GartaTro
{
    public class AppContainerBuilder : ContainerBuilder
    {
        public AppContainerBuilder()
        {
            // Registering inside the constructor means callers only construct the builder and call
            // Build; no other setup call has to come first.
            RegisterDIServices(this);
        }

        /// <summary>
        /// Registration of injectable services.
        /// </summary>
        /// <param name="builder">Builder.</param>
        private void RegisterDIServices(ContainerBuilder builder)
        {
            // Http client
            builder.Register(c => new HttpClient()).As<HttpClient>();

            // Http Api service
            builder.RegisterType<HttpApiService>().As<IApiService>();

            // Job scheduling service
            builder
                .RegisterType<JobScheduler<HttpRequestJob>>()
                .As<IJobScheduler<HttpRequestJob>>()
                .SingleInstance();

            // Unlike the scheduler above, the processor and the queue have no lifetime set, so
            // Autofac creates a new one for each resolve.
            builder
               .RegisterType<HttpJobProcessor>()
               .As<IJobProcessor<HttpRequestJob>>();
               
            builder
                .RegisterType<CachedJobQueue<HttpRequestJob>>()
                .As<IJobQueue<HttpRequestJob>>();

            //Auth Flow
            builder.RegisterType<Auth.AuthBrowser>().As<IBrowser>();
            // The auth flow types get the default per-dependency lifetime, so each resolve of
            // these services builds a fresh object.
            builder.RegisterType<LocalOidcClient>().As<IOidcClient>();
            builder.RegisterType<WebAuthFlow>().As<IWebAuthFlow>();
            builder.RegisterType<LoginViewModel>();
            builder.RegisterType<UserAuthService>().As<IUserAuthService>();
            builder.RegisterType<TokenRefresher>();
            builder.RegisterType<TokenStore>().As<ITokenStore>();

            // The AppSettings constructor runs right here, while the registrations are being made,
            // so a missing or malformed embedded settings file makes container setup throw.
            builder.RegisterInstance(new AppSettings()).As<IAppSettings>().SingleInstance();
            // Exposes the static Xamarin.Forms messaging center through its interface, so every
            // consumer publishes and subscribes on the same object.
            builder.RegisterInstance(MessagingCenter.Instance).As<IMessagingCenter>().SingleInstance();

            builder.RegisterType<DevicePreferences>().As<IPreferences>();
            builder.RegisterType<LocalDevice>().As<IMachine>();

            // App settings
            builder.RegisterType<AppSettings>().As<IAppSettings>().SingleInstance();

            // Caching
            builder
                .RegisterType<CacheStorage>()
                .As<ICacheStorage>()
                .SingleInstance();

            builder
                .RegisterType<CacheProxy>()
                .As<ICacheProxy>();

            // Display alert message service
            builder
               .RegisterType<DisplayAlertService>()
               .As<IDisplayAlertService>();

            // The navigator service, Navigator and ContextHolder are singletons, so any state they
            // hold is shared by everything that resolves them.
            builder
                .RegisterType<NavigatorService>()
                .As<INavigatorService>()
                .SingleInstance();

            builder
                .RegisterType<Navigator>()
                .SingleInstance();

            // One ContextHolder for the container's life; every resolve returns the same object.
            builder
                .RegisterType<ContextHolder>()
                .SingleInstance();

            // Logger
            builder.RegisterType<NLogLogger>().As<ILoggerService>();

            // Registered by concrete type only, so consumers must ask for PhotoDbService itself;
            // one instance is shared.
            builder.RegisterType<PhotoDbService>().SingleInstance();

            // INavigation is taken from the singleton NavigationPage on its first resolve and then
            // kept, so every consumer pushes onto the same stack, whose root is the dashboard
            // page.
            builder.Register(
                c => c.Resolve<NavigationPage>().Navigation
                ).As<INavigation>().SingleInstance();

            // View Models
            builder.RegisterType<DashboardViewModel>();
            builder.RegisterType<FlyoutMenuViewModel>();
            builder.RegisterType<SearchListViewModel>();
            builder.RegisterType<SyncingViewModel>();
            builder.RegisterType<BaseViewModel>();
            // The null TypedParameter fills the constructor's Instruction argument so the view
            // model can be resolved without one; per lifetime scope means resolves within one
            // scope share one instance.
            builder.RegisterType<HelpViewModel>().WithParameter(new TypedParameter(typeof(Instruction), null)).InstancePerLifetimeScope();
            builder.RegisterType<BaseInstructionViewModel>();

            // Pages
            builder.RegisterType<DashboardPage>();
            builder.RegisterType<SearchListPage>();
            // Being a singleton, this page resolves DashboardPage only once, and that dashboard
            // stays the root of the app's navigation stack.
            builder.Register(c => new NavigationPage(c.Resolve<DashboardPage>())).SingleInstance();
            builder.RegisterType<HelpPage>();


            // View Models
            builder.RegisterType<InputViewModel>();
            builder.RegisterType<TemperatureViewModel>();

            // Pages
            builder.RegisterType<InputPage>();
            builder.RegisterType<DateTimePage>();


            // View Models
            builder.RegisterType<CustomListViewModel>();
            builder.RegisterType<DateTimeViewModel>();


            // Pages
            builder.RegisterType<YesNoListViewPage>();
            builder.RegisterType<CorrectiveActionListPage>();
            builder.RegisterType<TempraturePage>();


            // Same pattern: a null Module or ModuleLogModel list stands in for the constructor
            // argument, with one instance per lifetime scope.
            builder.RegisterType<StaffLogHistoryViewModel>().WithParameter(new TypedParameter(typeof(Module), null)).InstancePerLifetimeScope();
            builder.RegisterType<InProgressModuleViewModel>().WithParameter(new TypedParameter(typeof(List<ModuleLogModel>), null)).InstancePerLifetimeScope();

            builder.RegisterType<InstructionLogDetailPage>().WithParameter(new TypedParameter(typeof(List<InstructionDisplayModel>), null)).InstancePerLifetimeScope();
            // The null typed parameter fills the page's string constructor argument.
            builder.RegisterType<SignatureLogViewPage>().WithParameter(new TypedParameter(typeof(string), null)).InstancePerLifetimeScope();

            //History page
            builder.RegisterType<StaffLogHistoryPage>();

            builder.RegisterType<SignatureViewModel>();
            builder.RegisterType<SignaturePage>();

            builder.RegisterType<PinUnlockPage>();
            //Refrigerartion Cabinet 
            builder.RegisterType<RefrigerationCabinetViewModel>();
            builder.RegisterType<CabinetDetailViewModel>();

            //Traceability page
            builder.RegisterType<TraceabilityViewModel>();
            builder.RegisterType<TraceabilityStatusViewModel>();
            builder.RegisterType<TraceabilityPage>();

            // Notification
            builder.RegisterType<NotificationsListPage>();
            // Per lifetime scope here; a later registration of the same type adds a null
            // NotificationsListDisplayModel argument.
            builder.RegisterType<NotificationsViewModel>().InstancePerLifetimeScope();
            builder.RegisterType<NotificationDetailPage>(); builder.RegisterType<NotificationReasonViewModel>();
            builder.RegisterType<NotificationCorrectiveActionViewModel>();
            builder.RegisterType<NotificationRemarkPage>();
            builder.RegisterType<NotificationRemarkViewModel>();
            builder.RegisterType<ModuleLogOfflineConverter>().SingleInstance();

            // A second registration of NotificationReasonViewModel; Autofac's default for a type
            // is its last registration, so plain resolves use this form with a null
            // NotificationsListDisplayModel.
            builder.RegisterType<NotificationReasonViewModel>().WithParameter(new TypedParameter(typeof(NotificationsListDisplayModel), null));
            //Timer Page

            builder.RegisterType<TimerViewModel>();
            builder.RegisterType<TimerPage>();

            builder.RegisterType<InProgressModulePage>();


            //SettingsViewModel
            builder.RegisterType<SettingsViewModel>();
            builder.RegisterType<SettingsPage>();

            builder.RegisterType<InformationViewModel>().WithParameter(new TypedParameter(typeof(string), null)).InstancePerLifetimeScope();
            builder.RegisterType<SettingsDetailsViewModel>().WithParameter(new TypedParameter(typeof(SettingsModel), null)).InstancePerLifetimeScope();
            builder.RegisterType<SettingDetailsPage>();

            builder.RegisterType<PhotoInstructionViewModel>();
            builder.RegisterType<PhotoInstructionPage>();


            //Photo log 
            builder.RegisterType<PhotoLogViewModel>();

            // Module Type view
            builder.RegisterType<CabinetDetailPage>().WithParameter(new TypedParameter(typeof(UnitListModel), null)).InstancePerLifetimeScope();
            // Autofac's default for a type is its last registration, so plain resolves of
            // NotificationsViewModel use this form, with a null NotificationsListDisplayModel and
            // one instance per scope.
            builder.RegisterType<NotificationsViewModel>().WithParameter(new TypedParameter(typeof(NotificationsListDisplayModel), null)).InstancePerLifetimeScope();
            builder.RegisterType<NotificationAlarmsListViewModel>();
            builder.RegisterType<RefrigerationCabinetPage>();
            // Two typed parameters: a null photo list and 0 for the int constructor argument.
            builder.RegisterType<ImageGalleryViewModel>().WithParameters(new List<TypedParameter> { new TypedParameter(typeof(List<PhotoData>), null), new TypedParameter(typeof(int), 0) }).InstancePerLifetimeScope();
            builder.RegisterType<ImageGalleryPage>();

            builder.RegisterType<BluetoothDeviceListPage>();
            // The settings page gets a null BLEDeviceSettingsViewModel by default, and one page
            // object is reused within a lifetime scope.
            builder.RegisterType<DeviceSettingsPage>().WithParameter(new TypedParameter(typeof(BLEDeviceSettingsViewModel), null)).InstancePerLifetimeScope();
        }
    }
}
