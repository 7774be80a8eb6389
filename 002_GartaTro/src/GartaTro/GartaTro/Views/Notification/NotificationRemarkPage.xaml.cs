/*
 * Shows the notification remark screen bound to the given view model, with a localized header. The
 * page registers itself as the footer's navigation handler, so finishing there runs the view
 * model's dismiss command. It also hands the view model a callback that pops the navigation stack
 * back to the root page.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using GartaTro.Services;
using GartaTro.ViewModels;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationRemarkPage : InstructionBasePage, INavHandler
    {
        private NotificationRemarkViewModel viewModel;

        public NotificationRemarkPage(NotificationRemarkViewModel viewModel)
        {
            InitializeComponent();

            this.viewModel = viewModel;
            BindingContext = viewModel;

            HeaderText = Locale.Strings.Header_Notification_Remark;

            footerNavView.NavHandler = this;
            UpdateHasNext(false, false);

            // The view model calls this delegate to return to the root page.
            viewModel.GoToRootPage = ExecuteGoToRootPageAync;
        }

        async void ExecuteGoToRootPageAync()
        {
            await Services.Navigator.NavigatorService.PopToRootAsync(true);
        }

        async Task INavHandler.OnFinish(bool isComplete)
        {
            // Runs whether or not isComplete is set, because the flag is not read.
            viewModel.DismissCommand.Execute(null);
        }
    }
}
