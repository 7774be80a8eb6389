/*
 * Hosts one of several list view models and connects each model's navigation callback to page
 * navigation. Every constructor first builds the page and footer, then binds the model and hands
 * it a callback to call when it wants to move on. Notification reason and corrective action models
 * get a header title and open the next list or the remark page, passing on the selected item.
 * Custom list and traceability status models save their data before the page advances.
 */
using Autofac;
using Autofac.Core;
using GartaTro.Extensions;
using GartaTro.Services;
using GartaTro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NormalListPage : InstructionBasePage, INavHandler
    {
        /// <summary>
        /// Typed as the base class so ExecuteNextPageCommand can check which concrete model is
        /// bound and save it.
        /// </summary>
        BaseInstructionViewModel viewModel;
        public NormalListPage(BaseInstructionViewModel viewModel) : base(viewModel)
        {
            // InitPage runs first because footerNavView only exists after InitializeComponent, and
            // the footer is set later in this constructor.
            InitPage();
            this.viewModel = viewModel;
            var notificationViewModel = viewModel as NotificationReasonViewModel;
            if (notificationViewModel != null)
            {
                NavTitleText = Locale.Strings.Header_Notification_Reason;
                notificationViewModel.GoToCorrectiveList =
                    selectedNotificationItem => ExecuteGoToCorrectiveList(selectedNotificationItem);
            }
            else
            {
                // If the model is neither notification type, no title or callback is set and the
                // page just shows the bound model.
                var correctiveActionViewModel = viewModel as NotificationCorrectiveActionViewModel;
                if (correctiveActionViewModel != null)
                {
                    NavTitleText = Locale.Strings.Header_Corrective_Actions;
                    correctiveActionViewModel.GotoRemarkNext =
                        selectedNotificationItem => ExecuteGoToRemarkPage(selectedNotificationItem);
                }
            }
            this.BindingContext = this.viewModel;
            footerNavView.IsOnlyBack = true;
            IsHeaderVisible = false;
        }

        public NormalListPage(CustomListViewModel viewModel):base(viewModel)
        {
            InitPage();
            this.BindingContext = this.viewModel = viewModel;
            viewModel.ClearListSelection();
            viewModel.GoToNextPage = ExecuteNextPageCommand;

        }

        public NormalListPage(TraceabilityStatusViewModel viewModel) : base(viewModel)
        {
            InitPage();
            this.BindingContext = this.viewModel = viewModel;
            viewModel.GoToNextPage = ExecuteNextPageCommand;
        }


        private void InitPage()
        {
            InitializeComponent();

            footerNavView.NavHandler = this;
            footerNavView.IsNextEnabled = false;
            footerNavView.OnFooterUpdated = (hasNext) => { footerNavView.IsOnlyBack = hasNext; };
        }

        /// <summary>
        /// Saves the model before navigating so its data is stored before the page changes;
        /// enabling Next first lets the move go ahead.
        /// </summary>
        async void ExecuteNextPageCommand()
        {
            if (viewModel is CustomListViewModel customListViewModel)
            {
                customListViewModel.SaveData();
            }
            if (viewModel is TraceabilityStatusViewModel statusViewModel)
            {
                statusViewModel.SaveData();
            }
            footerNavView.IsNextEnabled = true;
            await GoToNextPage(false);
        }

        async void ExecuteGoToCorrectiveList(Models.NotificationsListDisplayModel selectedNotificationItem)
        {
            // An Autofac TypedParameter matches a constructor argument by its type, so the
            // resolved corrective action view model receives the selected notification item.
            await Navigator.GoToNormalListPageAsync<NotificationCorrectiveActionViewModel>(new System.Collections.Generic.List<Parameter>() {
                new TypedParameter(typeof(Models.NotificationsListDisplayModel), selectedNotificationItem)
            });
        }

        async void ExecuteGoToRemarkPage(Models.NotificationsListDisplayModel selectedNotificationItem)
        {
            await Navigator.GoToNotificationRemarkPage(new System.Collections.Generic.List<Parameter>() {
                new TypedParameter(typeof(Models.NotificationsListDisplayModel), selectedNotificationItem)
            });
        }

    }
}
