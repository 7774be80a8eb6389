using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autofac;
using GartaTro.Extensions;
using GartaTro.Models;
using GartaTro.Services;
using GartaTro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    /// <summary>
    /// Side menu listing the modules and the main app entries
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FlyoutMenuPage : ContentPage
    {
        private FlyoutMenuViewModel viewModel;

        /// <summary>
        /// Resolved in the field initializer, so the context is already set when the constructor
        /// body reads its modules.
        /// </summary>
        private ContextHolder context = App.DiContainer.Resolve<ContextHolder>();

        public FlyoutMenuPage()
        {
            InitializeComponent();
            viewModel = App.DiContainer.Resolve<FlyoutMenuViewModel>();
            // Falls back to an empty collection so the menu binds to a non-null list when the
            // context yields none.
            viewModel.Modules = context.Modules.ToObservable() ?? new ObservableCollection<ModuleModel>();
            BindingContext = viewModel;
            viewModel.FlylayoutNavigationAction = ExecuteFlylayoutNavigation;
            SubscribeModuleChanged();
        }

        /// <summary>
        /// Refreshes the module list whenever a sync has finished
        /// </summary>
        private void SubscribeModuleChanged()
        {
            // Only messages sent by a SyncingViewModel under this key trigger the refresh; the
            // page itself is the subscriber.
            MessagingCenter.Subscribe<SyncingViewModel>(this, GlobalConstants.MessagingCenterMessageKeys.ModulesSynced, vm =>
            {
                viewModel.Modules = context.Modules.ToObservable();
            });
        }

        /// <summary>
        /// Closes the menu and opens the log history of the selected module on top of the dashboard
        /// </summary>
        private async void ExecuteFlylayoutNavigation(ModuleModel selectedModel)
        {
            RootMasterDetailPage.MenuIsPresented = false;
            // The dashboard is opened first so the log history page lands on top of it.
            await Navigator.GoToDashboard(false);
            await Navigator.GoToPageWithVmAsync<StaffLogHistoryPage, StaffLogHistoryViewModel>(
                new List<TypedParameter> { new TypedParameter(typeof(ModuleModel), selectedModel) },
                false,
                false);
        }
    }
}
