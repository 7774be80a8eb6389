using GartaTro.Services;
using GartaTro.ViewModels;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationsListPage : InstructionBasePage
    {
        private readonly NotificationsViewModel viewModel;

        /// <summary>
        /// The caller's view model is handed on to the detail page, so both pages bind one
        /// instance.
        /// </summary>
        public NotificationsListPage(NotificationsViewModel viewModel)
        {
            InitializeComponent();

            footerNavView.NavHandler = this;
            BindingContext = this.viewModel = viewModel;
            // The detail page sets only GoToBack and GoToReasonPage, so this delegate stays the
            // list's.
            this.viewModel.GoToNextPage = ExecuteGoToDetails;

            // Once: each subscription adds or removes a pushed notification again.
            viewModel.AppearingCommand.Execute(null);
        }

        private async void ExecuteGoToDetails()
        {
            // The detail shares the list's view model: dismissing refreshes this list before going back.
            await Navigator.NavigatorService.PushPageAsync(new NotificationDetailPage(viewModel));
        }
    }
}
