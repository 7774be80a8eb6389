/*
 * Drives the dashboard card grid: it loads the context's modules sorted by name, can append a
 * refrigeration card when the current site has a premise, and turns card and notification taps
 * into navigation. Every tap runs through BlockUiCommand, which serializes commands and raises
 * IsUiBlocked, the value CanExecuteModule reads. Selecting a normal card fetches that module's
 * latest instructions into the shared ContextHolder, prepares the module's log there, and pushes a
 * SearchListPage, while the refrigeration card navigates straight to its own page.
 */
using Autofac;
using GartaTro.Cache;
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Logger;
using GartaTro.Models;
using GartaTro.Modules;
using GartaTro.Services;
using GartaTro.Views;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GartaTro.ViewModels
{
    #region Dashboard View Model
    // Dashboard view model is a view model for the main landing & dashboard page
    public class DashboardViewModel : BaseViewModel
    {
        #region Property region
        private readonly ContextHolder context;
        private readonly ILoggerService logService;
        private readonly ICacheProxy proxyService;

        private ObservableCollection<ModuleModel> modules;
        private double viewHeight;

        internal Func<List<Instruction>, Task> OnStartInstruction;
        public Action GoToNotificationAction;

        private bool isUiBlocked;

        /// <summary>
        /// Static, so one slot is shared by every DashboardViewModel instance: a command waits
        /// until any earlier command on any dashboard has finished and its timeout has passed.
        /// </summary>
        private static SemaphoreSlim BlockingUiSemaphoreSlim { get; } = new SemaphoreSlim(1, 1);

        public ICommand DisplayNotificationsCommand { get; set; }
        public ICommand HamburgerCommand { get; set; }
        public ICommand CardSelectCommand { get; set; }

        public double ViewHeight
        {
            get => viewHeight;
            set
            {
                viewHeight = value;
                NotifyPropertyChanged(nameof(ViewHeight));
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

        public bool IsUiBlocked
        {
            get => isUiBlocked;
            set
            {
                isUiBlocked = value;
                NotifyPropertyChanged(nameof(IsUiBlocked));
            }
        }
        #endregion

        public DashboardViewModel(ICacheProxy proxyService, ContextHolder context, ILoggerService logService)
        {
            // Card height scales with device width; for a width of 400, (400 - 25) / 2.8 gives
            // about 133.9.
            ViewHeight = (App.Instance.DeviceWidth - 25d) / 2.8;
            this.proxyService = proxyService;
            this.context = context;
            this.logService = logService;

            // A null context or null module list falls back to an empty collection rather than
            // null.
            Modules = context?.Modules?.OrderBy(x => x.ModuleName).ToObservable() ?? new ObservableCollection<ModuleModel>();

            HamburgerCommand = new Command(() =>
            {
                RootMasterDetailPage.MenuIsPresented = true;
            });

            CardSelectCommand = new Command<ModuleModel>(async module =>
            {
                await BlockUiCommand(() => OnModuleSelected(module)).ConfigureAwait(false);
            }, CanExecuteModule);

            DisplayNotificationsCommand = new Command(async () =>
            {
                await BlockUiCommand(GoToNotificationPage).ConfigureAwait(false);
            });
        }

        // Checks if model can execute or not
        public bool CanExecuteModule(ModuleModel model)
        { return IsUiBlocked == false; }

        // Blocks the UI from user input  by calling the delayed UI block
        private async Task BlockUiCommand(Func<Task> method)
        {
            // Waiting before setting IsUiBlocked makes a second tap queue here instead of running
            // its method alongside the first.
            await BlockingUiSemaphoreSlim.WaitAsync();

            IsUiBlocked = true;

            try
            {
                await method();
            }
            catch (Exception e)
            {
                // Exceptions from the wrapped method are logged and swallowed, so the command's
                // caller never sees a failure.
                logService.LogException(e);
            }
            finally
            {
                // The delay runs even after a fast or failed method, so the UI stays blocked for
                // at least GlobalConstants.BlockingUiTimeoutInMillis, and the semaphore is
                // released only afterwards.
                await Task.Delay(GlobalConstants.BlockingUiTimeoutInMillis);
                IsUiBlocked = false;
                BlockingUiSemaphoreSlim.Release();
            }
        }

        public async Task<List<Instruction>> GetInstructionsAsync(string id)
        {
            // Updating module so it has latest set of instructions
            ResponseModel<ModuleModel> response = await proxyService.FetchItemAsync<ModuleModel>(Resource.SingleModule, id).ConfigureAwait(false);
            // CurrentModule is overwritten with whatever came back, including null Data;
            // OnModuleSelected reads this shared state afterwards.
            this.context.CurrentModule = response.Data;

            return response.Data?.Instruction?.ToList();
        }

        // Handles the redirection of the new page based on module clicked
        private async Task OnModuleSelected(ModuleModel module)
        {
            App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.CardViewClicked, module.ModuleName));

            // The refrigeration card carries the localized label as its ModuleID, so a
            // case-insensitive match recognises it and no instruction fetch happens.
            if (module.ModuleID.Equals(Locale.Strings.DashboardPage_Refrigeration, StringComparison.OrdinalIgnoreCase))
            {
                await Navigator.GoToRefrigeration();
                return;
            }

            // The continuation runs on the synchronization context current at this call, so page
            // resolution and the push happen there. Unwrap makes the outer await wait for the
            // inner async lambda, and data.Result rethrows a fetch failure, which BlockUiCommand
            // then logs.
            await GetInstructionsAsync(module.ModuleID).ContinueWith(async data =>
            {
                // Get module log from the Module ID
                if (data.Result != null)
                {
                    if (this.context.CurrentModule != null)
                    {
                        this.context.CurrentModule.ModuleID = module.ModuleID;
                        if (this.context.AllModuleLogs.IsNullOrEmpty()) this.context.AllModuleLogs = new List<ModuleLogModel>();

                        // Logs are matched by module ID ignoring case; when none matches, a new
                        // empty ModuleLogModel is appended, so repeated selections reuse one
                        // entry.
                        var moduleLog = this.context.AllModuleLogs.Find(x => x?.ModuleID?.Equals(module.ModuleID, StringComparison.OrdinalIgnoreCase) == true);
                        if (moduleLog == null)
                        {
                            moduleLog = new ModuleLogModel();
                            this.context.AllModuleLogs.Add(moduleLog);
                        }
                        this.context.CurrentModuleLog = moduleLog;
                    }

                    App.Logger.Trace(this.GetType().Name.LogEvent(GlobalConstants.EventLogConstants.StartInstructionCalled, module.ModuleName));

                    SearchListPage page = App.DiContainer.Resolve<SearchListPage>();
                    page.SetIsStaff(true);

                    await App.DiContainer.Resolve<API.INavigatorService>().PushPageAsync(page, true);
                }
            }, TaskScheduler.FromCurrentSynchronizationContext()).Unwrap();
        }

        // Checks if premises exists or not and adds refrigeration cabinet module on Dashboard
        internal void CheckIfPremiseExistsAndAddData()
        {
            // A missing site or a PremiseID of 0 leaves Modules unchanged.
            if ((context.CurrentSiteDetails?.PremiseID ?? 0) != 0)
            {
                // Checking first keeps repeated calls from adding a second card; the card is
                // appended after the name-sorted modules, not sorted into them.
                if (Modules.Any(x => x.ModuleID.Equals(Locale.Strings.DashboardPage_Refrigeration)) is false)
                {
                    ModuleModel refrigeratorModule = new ModuleModel()
                    {
                        ModuleName = Locale.Strings.DashboardPage_Refrigeration,
                        ModuleID = Locale.Strings.DashboardPage_Refrigeration,
                        LocalSvgImage = SvgConstants.RefrigerationIcon
                    };

                    Modules.Add(refrigeratorModule);
                }
            }
        }

        // Updates the module that needs to be displayed on the Dashboard Page
        internal void UpdateModules()
        {
            // Replacing the collection drops a refrigeration card appended earlier by
            // CheckIfPremiseExistsAndAddData unless context.Modules holds one.
            Modules = context.Modules?.OrderBy(x => x.ModuleName)?.ToObservable() ?? new ObservableCollection<ModuleModel>();
        }

        // Go to notification page
        private async Task GoToNotificationPage()
        { GoToNotificationAction?.Invoke(); }
    }
    #endregion
}
