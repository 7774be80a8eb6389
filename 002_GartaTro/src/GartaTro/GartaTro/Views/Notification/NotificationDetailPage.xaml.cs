/*
 * Shows the details of one notification and ties the shared view model's navigation delegates to
 * this page. The constructor points the view model's back and reason-page delegates at this page,
 * picks the completion button label and the IsAlarm flag from the selected item's type, and
 * creates alarm logs for alarm items.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Autofac;
using GartaTro.Converters;
using GartaTro.Enums;
using GartaTro.Locale;
using GartaTro.Services;
using GartaTro.ViewModels;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationDetailPage : InstructionBasePage
    {
        private NotificationsViewModel viewModel;

        public NotificationDetailPage(NotificationsViewModel viewModel)
        {
            InitializeComponent();

            footerNavView.NavHandler = this;
            NavTitleText = Strings.Header_Notification_Details;

            BindingContext = this.viewModel = viewModel;

            // The view model calls these delegates to navigate, and this page does the navigation.
            this.viewModel.GoToBack = ExecuteGoToBackCommand;
            this.viewModel.GoToReasonPage = ExecuteGoToReasons;

            // Alarms show Resolve and other types show Dismiss; a null SelectedItem compares
            // unequal, so it gives Dismiss.
            notificationCompletionButton.Text = viewModel?.SelectedItem?.NotificationTypeID == (int)NotificationsTypes.Alarm ? Strings.Global_Resolve : Strings.Global_Dismiss;


            this.viewModel.IsAlarm = viewModel?.SelectedItem?.NotificationTypeID == (int)NotificationsTypes.Alarm;


            if (this.viewModel?.SelectedItem?.NotificationTypeID == (int)NotificationsTypes.Alarm)
            {
                // This runs on each construction of the page for an alarm item.
                viewModel.CreateAlarmNotificationLogs();
            }

        }

        private void ExecuteGoToBackCommand()
        {
            GoToPreviousPage();
        }

        private async void ExecuteGoToReasons(Models.NotificationsListDisplayModel selectedItem)
        {
            // Autofac passes selectedItem as a typed constructor argument when it resolves the
            // reasons view model.
            await Navigator.GoToNormalListPageAsync<NotificationReasonViewModel>(
             new List<Autofac.Core.Parameter>
             {
                new TypedParameter(typeof(Models.NotificationsListDisplayModel), selectedItem)
             });
        }
    }
}
