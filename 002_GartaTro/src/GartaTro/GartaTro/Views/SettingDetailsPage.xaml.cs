/*
 * Binds a settings-details view model to this page and hands it a logout callback, which awaits
 * the auth service's logout and then navigates to login or shows an alert chosen by the returned
 * status.
 */
using System;
using GartaTro.ViewModels;
using GartaTro.Services;
using Autofac;
using GartaTro.Locale;
using GartaTro.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GartaTro.Models;
using Microsoft.AppCenter.Analytics;


namespace GartaTro.Views
{
    [XamlCompilation (XamlCompilationOptions.Compile)]
    public partial class SettingDetailsPage : InstructionBasePage
    {
        #region Private Members

        private SettingsDetailsViewModel viewModel;

        #endregion

        #region Constructors

        public SettingDetailsPage(SettingsDetailsViewModel viewModel)
        {
            InitializeComponent();

            this.viewModel = viewModel;

            BindingContext = this.viewModel;
            // The view model starts logout through this delegate, so the navigation and alerts
            // stay in the page.
            viewModel.PerformLogout = ExecuteLogout;
        }

        private async void ExecuteLogout()
        {
            // The status picks the branch: Success goes to login, NoInternet gets its own message,
            // and any other value falls through to the generic request-error alert.
            var logoutStatus = await viewModel.UserAuthService.PerformLogoutAsync();

            // Navigate the user to appropriate screen
            if (logoutStatus.Equals(Logout.Success))
            {
                Navigator.GoToLogin();
            }
            else if (logoutStatus.Equals(Logout.NoInternet))
            {
                await App.DiContainer.Resolve<IDisplayAlertService>().ShowAlert(
                    Strings.Global_Error,
                    Strings.Logout_No_Internet,
                    Strings.Global_Dismiss);
            }
            else
            {
                await App.DiContainer.Resolve<IDisplayAlertService>().ShowAlert(
                    Strings.Global_ErrorOccured,
                    Strings.Global_ErrorWhileRequest,
                    Strings.Global_Dismiss);
            }
        }

        #endregion
    }
}
