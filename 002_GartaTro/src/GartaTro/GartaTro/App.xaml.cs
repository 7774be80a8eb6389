/*
 * Hosts the application object, which owns the Autofac container and the app lifecycle. The
 * constructor only creates the builder, so InitApplication must run before OnStart: it builds
 * DiContainer, which every later Resolve call needs. It then applies the code-built resources and
 * shows the splash screen. OnStart starts the job scheduler and token refresher, OnSleep stops
 * them and OnResume restarts them.
 */
using Autofac;
using MobileComponents;
using MobileComponents.SharedConstants;
using Newtonsoft.Json;
using GartaTro.Auth;
using GartaTro.BackgroundJobs;
using GartaTro.Cache;
using GartaTro.Extensions;
using GartaTro.Logger;
using GartaTro.Services;
using GartaTro.Views;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading;
using Microsoft.AppCenter;
using Microsoft.AppCenter.Analytics;
using Microsoft.AppCenter.Crashes;
using Microsoft.AppCenter.Distribute;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GartaTro.API;
using IdentityModel.OidcClient.Browser;
using GartaTro.Core;
using GartaTro.ViewModels;
using GartaTro.Models;
using GartaTro.Modules;
using MonkeyCache.LiteDB;
using MonkeyCache;
using System.Net.Http;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class App : Application
    {
        #region Class Variables

        /// <summary>
        /// Backing field for ShouldBlockUI; it is changed only through SetProperty so that bindings
        /// get notified.
        /// </summary>
        private bool shouldBlockUI;

        private bool isLoaderVisible;

        /// <summary>
        /// Assigned in OnStart; OnSleep and OnResume stop and restart this same instance.
        /// </summary>
        private IJobScheduler<HttpRequestJob> jobScheduler;

        private TokenRefresher tokenRefresher;

        /// <summary>
        /// Created in the constructor; InitApplication builds it into DiContainer.
        /// </summary>
        public readonly ContainerBuilder containerBuilder;

        private IAppSettings appSettings;

        private ICacheStorage Cache;

        #endregion

        #region Public proporties

        /// <summary>
        /// Null until InitApplication builds it, so OnStart and EmptyExpiredPhotos depend on that
        /// call coming first.
        /// </summary>
        public static IContainer DiContainer;

        public Action<string> IntentAction;

        public static App Instance { get; private set; }

        public static IOidcClient AuthenticationClient { get; private set; }

        public static object UIParent { get; set; }

        public double DeviceWidth
        {
            get
            {
                // Converts pixels to device-independent units; for example, 1080 pixels at density
                // 3 gives 360.
                var mainDisplayInfo = DeviceDisplay.MainDisplayInfo;
                return mainDisplayInfo.Width / mainDisplayInfo.Density;
            }
        }

        public static ILoggerService Logger { get; private set; }

        public bool ShouldBlockUI
        {
            get => shouldBlockUI;
            set => SetProperty(ref shouldBlockUI, value);
        }

        public bool IsLoaderVisible
        {
            get => isLoaderVisible;
            set => SetProperty(ref isLoaderVisible, value);
        } 

        #endregion

        #region Constructor
        public App()
        {
            containerBuilder = new AppContainerBuilder();

            Instance = this;
        }

        #endregion

        #region Application Life cycle

        protected override void OnStart()
        {
            // Resolves a logger factory and creates a logger named after this type's full name.
            Logger = DiContainer.Resolve<Func<string, ILoggerService>>().Invoke(GetType().FullName);
            Logger.Trace(GlobalConstants.EventLogConstants.AppOnStartCalled);

            Cache = DiContainer.Resolve<ICacheStorage>();

            DiContainer.Resolve<Navigator>().RegisterMessageHandlers(MessagingCenter.Instance);

            DiContainer.Resolve<ICacheProxy>().RegisterMessageHandlers(MessagingCenter.Instance);

            // Cleans up the photo store before the background jobs start.
            EmptyExpiredPhotos();

            jobScheduler = DiContainer.Resolve<IJobScheduler<HttpRequestJob>>();
            jobScheduler.Start();
           
            tokenRefresher = DiContainer.Resolve<TokenRefresher>();
            tokenRefresher.Start();
        }

        protected override void OnSleep()
        {
            // Logger is assigned only in OnStart; the null-conditional call skips tracing if it is
            // still unset.
            Logger?.Trace(GlobalConstants.EventLogConstants.AppOnSleepCalled);
            jobScheduler.Stop();
            tokenRefresher.Stop();
        }

        protected override void OnResume()
        {
            Logger?.Trace(GlobalConstants.EventLogConstants.AppOnResumeCalled);
            jobScheduler.Start();
            tokenRefresher.Start();
        }
        #endregion

        #region Log events

        private void SubscribeToLogEvents()
        {
            // Any message sent under the common log key with a string sender and an object payload
            // has its payload serialized to JSON and traced.
            MessagingCenter.Subscribe<string, object>(
                string.Empty,
                MessageCenterConstants.MessageCenterLogEventsCommonKey,
                (sender, data) =>
                {
                    Logger?.Trace(typeof(CardView).Name.LogEvent(sender, JsonConvert.SerializeObject(data)));
                });
        }

        #endregion

        public void InitApplication(string notificationParameter = null)
        {
            // Must come before every Resolve below.
            DiContainer = containerBuilder.Build();

            appSettings = DiContainer.Resolve<IAppSettings>();

            // Runs after appSettings is resolved, because it reads the App Center ids from it.
            AppCenterSetup();

            // Adds the code-built fonts, colours and styles before MainPage is assigned.
            InitializeComponent();

            // Initialize Authentication
            AuthenticationClient = DiContainer.Resolve<IOidcClient>();

            // Assigned before the launch parameter is handled, so a notification passed at startup
            // goes through the same action as later intents.
            IntentAction = ExcuteNotificationIntentAction;

            ResourceManager.SetResources();

            MainPage = new SplashScreen();

            if (!notificationParameter.IsNullOrEmpty())
            {
                IntentAction?.Invoke(notificationParameter);
            }

            // Clones the current culture to get a writable copy, then forces "." as the decimal
            // separator so numbers such as 3.5 format the same on every device locale.
            var culture = (CultureInfo)Thread.CurrentThread.CurrentCulture.Clone();
            culture.NumberFormat.NumberDecimalSeparator = ".";
            culture.DateTimeFormat.DateSeparator = GlobalConstants.DateTimeFormatConstants.DateSeperator;
            Thread.CurrentThread.CurrentCulture = culture;

            SubscribeToLogEvents();
        }

        private void AppCenterSetup()
        {
            // Combines both platform ids into one "android=...;ios=..." string and enables the
            // Analytics, Crashes and Distribute services.
            AppCenter.Start($"android={appSettings["AppSettings:AndroidAppCenterAppId"]};" +
             $"ios={appSettings["AppSettings:iOSAppCenterAppId"]}",
             typeof(Analytics), typeof(Crashes), typeof(Distribute));

            // The returned tasks are not awaited.
            Crashes.SetEnabledAsync(true);
            Analytics.SetEnabledAsync(true);
        }

        private void ExcuteNotificationIntentAction(string notificationData)
        {
            // Only records the flag and the payload in Preferences for later reading; no
            // navigation happens here.
            Preferences.Set(GlobalConstants.PreferencesKey.IsNavigatedFromNotification, true);
            Preferences.Set(GlobalConstants.PreferencesKey.NotificationMessage, notificationData);
        }

        /// <summary>
        /// Returns false and raises nothing when Equals finds the values the same; for example,
        /// setting IsLoaderVisible to true when it is already true. Otherwise it stores the value
        /// and raises PropertyChanged with the calling property's name.
        /// </summary>
        private bool SetProperty<T>(ref T storage, T value, [CallerMemberName] string propertyName = null)
        {
            if (Equals(storage, value))
            {
                return false;
            }

            storage = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        public void EmptyExpiredPhotos()
        {
            // Resolves the photo service from DiContainer, so it requires InitApplication to have
            // run.
            DiContainer.Resolve<PhotoDbService>().EmptyExpired();
        }
    }
}
