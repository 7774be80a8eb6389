/*
 * Shows the dashboard, with its view model and shared context holder taken from the DI container
 * and the view model's notification action routed back to this page. Each time the page appears, a
 * background task logs the user out when stored flags mark the site or client inactive. Otherwise
 * it opens any pending notification detail and then refreshes premise data. A messaging center
 * subscription refreshes modules and premises whenever syncing reports that modules were synced.
 */
namespace GartaTro
{
    using System;
    using System.Threading.Tasks;
    using System.Collections.Generic;
    using Autofac;
    using MobileComponents;
    using FFImageLoading.Forms;
    using Xamarin.Essentials;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using GartaTro.Views;
    using Newtonsoft.Json;
    using GartaTro.Auth;
    using GartaTro.Enums;
    using GartaTro.Locale;
    using GartaTro.Models;
    using GartaTro.Services;
    using GartaTro.Extensions;
    using GartaTro.ViewModels;

    /// <summary>
    /// Class for dashboard view.
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DashboardPage : ContentPage
    {
        /// <summary>
        /// The view model for the page.
        /// </summary>
        private DashboardViewModel viewModel;

        /// <summary>
        /// The Instance of context holder.
        /// </summary>
        private ContextHolder contextHolder;

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardPage"/> class.
        /// </summary>
        public DashboardPage()
        {
            this.InitializeComponent();
            // A blank or whitespace "logo" resource falls back to the bundled dashboard icon.
            // Otherwise the image is bound dynamically, so later changes to that resource update
            // the logo.
            if (string.IsNullOrWhiteSpace((string)Application.Current.Resources["logo"]))
            {
                this.dashboardLogo.Source = PngConstants.DashboardIcon;
            }
            else
            {
                this.dashboardLogo.SetDynamicResource(ExtendedImageView.Base64StringProperty, "logo");
            }

            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.ConstructorCalled, string.Empty));
            // The same view model instance serves as the binding context and as the field used by
            // code, so both see the same state.
            this.BindingContext = this.viewModel = App.DiContainer.Resolve<DashboardViewModel>();
            this.contextHolder = App.DiContainer.Resolve<ContextHolder>();
            // Lets the view model trigger navigation and hide the page's notification indicator
            // without referencing the page.
            this.viewModel.GoToNotificationAction = this.ExecuteGoToNotification;
            this.SubscribeMessagingCenter();
        }

        /// <summary>
        /// Subscribes to messaging center.
        /// </summary>
        private void SubscribeMessagingCenter()
        {
            // Listens only for messages sent by a SyncingViewModel under the ModulesSynced key,
            // with this page as the subscriber.
            MessagingCenter.Instance.Subscribe<SyncingViewModel>(this, GlobalConstants.MessagingCenterMessageKeys.ModulesSynced, (vm) =>
            {
                this.viewModel.UpdateModules();

                this.viewModel.CheckIfPremiseExistsAndAddData();
            });
        }

        /// <summary>
        /// Controls what all to do when view is loading.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();

            // Loading runs off the UI thread, so OnAppearing returns at once; a faulted task is
            // only logged, not rethrown.
            Task.Run(async () =>
            {
               await this.LoadPageAsync();
            }).ContinueWith(task => App.Logger.LogException(task.Exception), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// A callback for all the tasks that need to be performed when page reappears
        /// </summary>
        /// <returns>
        /// The Task.
        /// </returns>
        private async Task LoadPageAsync()
        {
            // Because && binds tighter than ||, an inactive client forces logout even when no site
            // details are set, while an inactive site counts only when site details exist. Both
            // flags default to active when never stored.
            if (this.contextHolder.CurrentSiteDetails != null && !Preferences.Get(GlobalConstants.PreferencesKey.IsSiteActive, true) ||
                !Preferences.Get(GlobalConstants.PreferencesKey.IsClientActive, true))
            {
                var userAuth = App.DiContainer.Resolve<IUserAuthService>();
                var result = await userAuth.PerformLogoutAsync();

                // Every branch returns, so the notification handling and premise refresh below are
                // skipped after any logout attempt.
                if (result == Logout.Success)
                {
                    Navigator.GoToLogin();
                    return;
                }
                else if (result == Logout.NoInternet)
                {
                    await App.DiContainer.Resolve<IDisplayAlertService>().ShowAlert(Strings.Global_Error, Strings.Logout_No_Internet, Strings.Global_Dismiss);
                    return;
                }
                else
                {
                    await App.DiContainer.Resolve<IDisplayAlertService>().ShowAlert(Strings.Global_ErrorOccured, Strings.Global_ErrorWhileRequest, Strings.Global_Dismiss);
                    return;
                }
            }

            if (Preferences.Get(GlobalConstants.PreferencesKey.IsNavigatedFromNotification, false))
            {
                // Rebuilds the notification saved in preferences as JSON, reading an empty string
                // if none was stored.
                var notifcationDetails = JsonConvert.DeserializeObject<NotificationsListDisplayModel>(Preferences.Get(GlobalConstants.PreferencesKey.NotificationMessage, string.Empty));

                List<TypedParameter> param =
                new List<TypedParameter>
                {
                      new TypedParameter(typeof(NotificationsListDisplayModel), notifcationDetails),
                };

                await Navigator.GoToPageWithVmAsync<NotificationDetailPage, NotificationsViewModel>(param, false, true);
                // Cleared only after navigation completes, so the next appearance does not reopen
                // the same notification.
                Preferences.Set(GlobalConstants.PreferencesKey.IsNavigatedFromNotification, false);
            }

            // Reached on every appearance that did not take the logout path.
            this.viewModel.CheckIfPremiseExistsAndAddData();
        }

        /// <summary>
        /// Executes go to notification command.
        /// </summary>
        private async void ExecuteGoToNotification()
        {
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.NotificationIconClicked, string.Empty));
            await Navigator.GoToNotificationList();
            // The indicator is hidden only after the navigation call has completed.
            this.notificationView.IsNotificationIndicatorVisible = false;
        }
    }
}
