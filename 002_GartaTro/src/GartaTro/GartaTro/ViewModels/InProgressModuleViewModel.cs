/*
 * Lists module logs that were started but not finished and lets the user resume one or start over,
 * using the module and log state in the shared ContextHolder. Both actions build an instruction
 * tree from context.CurrentModule's instructions before navigating. The list is rebuilt whenever a
 * SearchListViewModel publishes InProgressModulesSynced.
 */
using GartaTro.Commands;
using GartaTro.Enums;
using GartaTro.Extensions;
using GartaTro.Models;
using GartaTro.Modules;
using GartaTro.Services;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace GartaTro.ViewModels
{
    public class InProgressModuleViewModel : BaseInstructionViewModel
    {
        #region Property region
        ContextHolder context;

        public ObservableCollection<ModuleLogModel> DisplayList { get; set; }
        #endregion

        #region Command region
        public ICommand ModuleSelectCommand { get; set; }
        public ICommand StartNewModuleCommand { get; set; }
        #endregion

        #region Constructor
        public InProgressModuleViewModel(List<ModuleLogModel> logModules, ContextHolder context)
        {
            DisplayList = new ObservableCollection<ModuleLogModel>(logModules);
            ModuleSelectCommand = new BlockingUIDelegateCommand<ModuleLogModel>(ExecuteInProgressModule);

            StartNewModuleCommand = new BlockingUIDelegateCommand(async () =>
            {
                // Starting over clears the in-progress flag, requests a new timer and replaces the
                // current log with an empty one before navigating with a freshly built tree.
                context.IsModuleInProgress = false;
                context.IsNewTimer = true;
                context.CurrentModuleLog = new ModuleLogModel();
                await Navigator.GoToNextInstructionAsync(InstructionTreeNode.PopulateTreeNodeFromInstructions(context.CurrentModule?.Instruction));
            });

            this.context = context;

            MessagingCenter.Instance.Subscribe<SearchListViewModel>(this, GlobalConstants.MessagingCenterMessageKeys.InProgressModulesSynced, (vm) =>
            {
                DisplayList.Clear();
                context.InProgressModules?.ForEach(item =>
                {
                    // Timestamps are converted to local time in place on the shared context items
                    // as they are added.
                    item.CreatedOn = item.CreatedOn.ToLocalTime();
                    DisplayList.Add(item);
                });
            });
        }
        #endregion

        // Executes the InProgress module
        private async Task ExecuteInProgressModule(ModuleLogModel logModel)
        {
            // Only a log containing a Timer entry can be resumed, and the first such entry picks
            // the node to resume at; without one the tap does nothing.
            InstructionLogModel OpenEnd = logModel.InstructionsOutput?.Find(x => x.InstructionTypeID == (int)InstructionTypeID.Timer);
            
            if (OpenEnd != null)
            {
                context.IsModuleInProgress = true;
                InstructionTreeNode nodeToSkipTo = InstructionTreeNode
                    .PopulateTreeNodeFromInstructions(context.CurrentModule?.Instruction)
                    .FindNodeByInstructionName(OpenEnd.InstructionName, null);
                OpenEnd.InstructionLogId = OpenEnd.InstructionName;
                context.CurrentModuleLog = logModel;
                await Navigator.GoToNextInstructionAsync(nodeToSkipTo);
            }
        }
    }
}
