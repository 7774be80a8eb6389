/*
 * Backs the flyout menu: it exposes the app version, a refrigeration entry whose visibility
 * depends on the current site's PremiseID, and commands for the menu's entries. Each navigation
 * handler writes a trace event, closes the menu by setting RootMasterDetailPage.MenuIsPresented to
 * false, then navigates through Navigator or the injected INavigatorService. Taps on module
 * entries are not handled here; they are forwarded to FlylayoutNavigationAction, and if no action
 * has been assigned the tap does nothing.
 */
using GartaTro.API;
using GartaTro.Commands;
using GartaTro.Extensions;
using GartaTro.Models;
using GartaTro.Services;
using GartaTro.Views;
using System;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Essentials;
using Xamarin.Forms;
using Autofac;

namespace GartaTro.ViewModels
{
    public class FlyoutMenuViewModel : BaseViewModel
    {
        private ObservableCollection<ModuleModel> modules;
        private readonly INavigatorService navigatorService;
        private bool isRefrigerationVisible;

        public Action<ModuleModel> FlylayoutNavigationAction;

        // Get the current version from package
        public string CurrentVersion { get => "v" + VersionTracking.CurrentVersion; }

        public bool IsRefrigerationVisible
        {
            get => isRefrigerationVisible;
            set
            {
                isRefrigerationVisible = value;
                NotifyPropertyChanged(nameof(IsRefrigerationVisible));
            }
        }

        public ObservableCollection<ModuleModel> Modules
        {
            get => modules;
            set
            {
                modules = value;
                NotifyPropertyChanged(nameof(Modules));
            }
        }

        public ICommand FlyoutItemClickedCommand { get; set; }
        public ICommand FlyoutModuleClickedCommand { get; set; }
        public ICommand SyncPageCommand { get; set; }
        public ICommand HomeCommand { get; set; }
        public ICommand DashboardCommand { get; set; }
        public ICommand RefrigerationCommand { get; set; }

        // Constructor for FlyoutMenuViewModel
        public FlyoutMenuViewModel(INavigatorService navigatorService)
        {
            // The string parameter is the tapped menu label, which FlyoutItemClicked compares with
            // localized names to pick a page.
            FlyoutItemClickedCommand = new BlockingUIDelegateCommand<string>(FlyoutItemClicked);

            FlyoutModuleClickedCommand = new Command<ModuleModel>((selectedModel) =>
            {
                FlylayoutNavigationAction?.Invoke(selectedModel);
            });

            SyncPageCommand = new BlockingUIDelegateCommand(NavigateToSync);
            DashboardCommand = new BlockingUIDelegateCommand(NavigateToDashboard);
            this.navigatorService = navigatorService;
            // Home and Dashboard share one handler, so both land on the dashboard.
            HomeCommand = new BlockingUIDelegateCommand(NavigateToDashboard);
            RefrigerationCommand = new BlockingUIDelegateCommand(NavigateToRefrigeration);
            // Runs last, after every command exists; it reads ContextHolder from App.DiContainer
            // rather than from a constructor argument.
            CheckIfPremiseExistsAndRemoveRefrigeration();
        }

        // Checks if premises exists or not and adds refrigeration cabinet module to the menu
        private void CheckIfPremiseExistsAndRemoveRefrigeration()
        {
            var context = App.DiContainer.Resolve<ContextHolder>();
            // The visibility flag and the module entry below use the same PremiseID test.
            IsRefrigerationVisible = context.CurrentSiteDetails?.PremiseID != 0;

            if (context.CurrentSiteDetails?.PremiseID != 0)
            {
                ModuleModel refrigeratorModule = new ModuleModel()
                {
                    ModuleName = Locale.Strings.DashboardPage_Refrigeration,
                    ModuleID = Locale.Strings.DashboardPage_Refrigeration,
                    LocalSvgImage = SvgConstants.RefrigerationIcon
                };

                Modules?.Add(refrigeratorModule);
            }
        }

        // Handles navigation to refrigeration page
        async Task NavigateToRefrigeration()
        {
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.MenuItemClicked, nameof(RefrigerationCabinetPage)));

            // close the flyout menu
            RootMasterDetailPage.MenuIsPresented = false;
            
            await Navigator.GoToRefrigeration();
        }

        // Handles navigation to Dashboard
        async Task NavigateToDashboard()
        {
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.MenuItemClicked, nameof(DashboardPage)));

            // close the flyout menu
            RootMasterDetailPage.MenuIsPresented = false;

            // code to navigate to home page
            await Navigator.GoToDashboard(true);
        }

        // Handles sync to go directly to the Sync page
        async Task NavigateToSync()
        {
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.MenuItemClicked, nameof(SyncingPage)));

            // close the flyout menu
            RootMasterDetailPage.MenuIsPresented = false;

            // The casts require MainPage to be a MasterDetailPage whose Detail is a
            // NavigationPage, otherwise they throw; returning when SyncingPage is already on top
            // avoids pushing a second copy.
            if (((NavigationPage)((MasterDetailPage)Application.Current.MainPage).Detail).CurrentPage.GetType() == typeof(SyncingPage))
            {
                return;
            }
            
            // SyncingPage is constructed directly here instead of being resolved from
            // App.DiContainer.
            await navigatorService.PushPageAsync(new SyncingPage(), true);
        }

        // Handles navigation on clicking the flyout items
        async Task FlyoutItemClicked(string param)
        {
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.MenuItemClicked, param));

            // close the flyout menu
            RootMasterDetailPage.MenuIsPresented = false;
            
            // Labels are matched against localized strings ignoring case under the invariant
            // culture; any other label only logs and closes the menu, and a null param throws at
            // this call.
            if (param.Equals(Locale.Strings.FlyoutMenu_Settings, StringComparison.InvariantCultureIgnoreCase))
            {
                await Navigator.GoToPageAsync<SettingsPage>(false);
            }
            else if (param.Equals(Locale.Strings.FlyoutMenu_Notifications, StringComparison.InvariantCultureIgnoreCase))
            {
                await Navigator.GoToNotificationList();
            }
        }
    }
}
