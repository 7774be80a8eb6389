using System.Collections.Generic;
using Autofac;
using GartaTro.Models;
using GartaTro.Services;
using GartaTro.ViewModels;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NotificationsListPage : InstructionBasePage
    {
        private readonly NotificationsViewModel viewModel;

        public NotificationsListPage(NotificationsViewModel viewModel)
        {
            InitializeComponent();

            footerNavView.NavHandler = this;
            BindingContext = this.viewModel = viewModel;
            this.viewModel.GoToNextPage = ExecuteGoToDetails;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            viewModel.AppearingCommand.Execute(null);
        }

        private async void ExecuteGoToDetails()
        {
            await Navigator.GoToPageWithVmAsync<NotificationDetailPage, NotificationsViewModel>(
                new List<TypedParameter> { new TypedParameter(typeof(NotificationsListDisplayModel), viewModel.SelectedItem) });
        }
    }
}
