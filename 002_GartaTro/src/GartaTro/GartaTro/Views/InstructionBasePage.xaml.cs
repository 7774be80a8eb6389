/*
 * Drives one step of an instruction walkthrough that is laid out as a tree of nodes, delegating
 * the current instruction, module, loop counters and logs to a BaseInstructionViewModel. Header
 * and footer settings are bindable properties in OneWayToSource mode, so values set on the page
 * flow out to whatever binds them. GoToNextPage and GoToLoopStartPage save loop logs, choose a
 * target node and hand it to Navigator. Both set isNextCalled, which OnDisappearing reads to roll
 * back the loop counter when the user leaves the loop's start instruction without moving forward.
 * OnFinish writes the final log entry and builds the module log.
 */
using GartaTro.Models;
using GartaTro.Modules;
using GartaTro.Services;
using GartaTro.ViewModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GartaTro.Commands;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InstructionBasePage : ContentPage,INavHandler
    {
        // NavTitleText
        public static readonly BindableProperty NavTitleTextProperty =
            BindableProperty.Create(
                nameof(NavTitleText),
                typeof(string),
                typeof(InstructionBasePage),
                defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWayToSource);

        public static readonly BindableProperty HeaderTextProperty =
            BindableProperty.Create(
                nameof(HeaderText),
                typeof(string),
                typeof(InstructionBasePage),
                defaultValue: string.Empty, defaultBindingMode: BindingMode.OneWayToSource);

        public static readonly BindableProperty HelpIsVisibleProperty =
            BindableProperty.Create(
                nameof(HelpIsVisible),
                typeof(bool),
                typeof(InstructionBasePage),
                defaultValue: false, defaultBindingMode: BindingMode.OneWayToSource);


        /// <summary>
        /// The default colour is read from the application resources when the type is first
        /// initialised, so Application.Current and its "primaryBlack" entry must already exist by
        /// then.
        /// </summary>
        public static readonly BindableProperty HeaderTextColorProperty =
            BindableProperty.Create(
                nameof(HeaderTextColor),
                typeof(Color),
                typeof(InstructionBasePage),
                Application.Current.Resources["primaryBlack"],
                defaultBindingMode: BindingMode.OneWayToSource);

        public static readonly BindableProperty IsHeaderVisibleProperty =
            BindableProperty.Create(
                nameof(IsHeaderVisible),
                typeof(bool),
                typeof(InstructionBasePage),
                defaultValue: true, defaultBindingMode: BindingMode.OneWayToSource);

        public static readonly BindableProperty IsFlyoutVisibleProperty =
            BindableProperty.Create(
                nameof(IsFlyoutVisible),
                typeof(bool),
                typeof(InstructionBasePage),
                defaultValue: true, defaultBindingMode: BindingMode.OneWayToSource);


        public static readonly BindableProperty IsLoaderVisibleProperty =
            BindableProperty.Create(
                nameof(IsLoaderVisible),
                typeof(bool),
                typeof(InstructionBasePage),
                defaultValue: false, defaultBindingMode: BindingMode.OneWayToSource);

        public static BindableProperty IsLogoutVisibleProperty =
    BindableProperty.Create(
              nameof(IsLogoutVisible),
              typeof(bool),
              typeof(InstructionBasePage),
              defaultValue: false, defaultBindingMode: BindingMode.OneWayToSource);

        public static BindableProperty IsNotificationVisibleProperty =
    BindableProperty.Create(
              nameof(IsNotificationVisible),
              typeof(bool),
              typeof(InstructionBasePage),
              defaultValue: true, defaultBindingMode: BindingMode.OneWayToSource);

        public static BindableProperty IsNotificationIndicatorVisibleProperty =
    BindableProperty.Create(
              nameof(IsNotificationIndicatorVisible),
              typeof(bool),
              typeof(InstructionBasePage),
              defaultValue: false, defaultBindingMode: BindingMode.OneWayToSource);

        public static readonly BindableProperty IsDefaultPageProperty =
        BindableProperty.Create(
        nameof(IsDefaultPage),
        typeof(bool),
        typeof(InstructionBasePage),
        defaultValue: true, defaultBindingMode: BindingMode.OneWayToSource);


        // NavTitleText
        public string NavTitleText
        {
            get => (string)GetValue(NavTitleTextProperty);
            set => SetValue(NavTitleTextProperty, value);
        }

        public string HeaderText
        {
            get => (string)GetValue(HeaderTextProperty);
            set => SetValue(HeaderTextProperty, value);
        }
        
        public Color HeaderTextColor
        {
            get => (Color)GetValue(HeaderTextColorProperty);
            set => SetValue(HeaderTextColorProperty, value);
        }

        public bool HelpIsVisible
        {
            get => (bool)GetValue(HelpIsVisibleProperty);
            set => SetValue(HelpIsVisibleProperty, value);
        }

        public bool IsHeaderVisible
        {
            get => (bool)GetValue(IsHeaderVisibleProperty);
            set => SetValue(IsHeaderVisibleProperty, value);
        }

        public bool IsLoaderVisible
        {
            get => (bool)GetValue(IsLoaderVisibleProperty);
            set => SetValue(IsLoaderVisibleProperty, value);
        }

        public bool IsLogoutVisible
        {
            get => (bool)GetValue(IsLogoutVisibleProperty);

            set => SetValue(IsLogoutVisibleProperty, value);
        }
        public bool IsNotificationVisible
        {
            get => (bool)GetValue(IsNotificationVisibleProperty);

            set => SetValue(IsNotificationVisibleProperty, value);
        }
        public bool IsNotificationIndicatorVisible
        {
            get => (bool)GetValue(IsNotificationIndicatorVisibleProperty);

            set => SetValue(IsNotificationIndicatorVisibleProperty, value);
        }
        public bool IsFlyoutVisible
        {
            get => (bool)GetValue(IsFlyoutVisibleProperty);
            set => SetValue(IsFlyoutVisibleProperty, value);
        }

        public bool IsDefaultPage
        {
            get => (bool)GetValue(IsDefaultPageProperty);
            set => SetValue(IsDefaultPageProperty, value);
        }

        // Help Button Command
        public ICommand HelpCommand { get; set; }

        /// <summary>
        /// Proxies the view model: reads give null and writes are ignored while BaseViewModelSource
        /// is unset.
        /// </summary>
        public Instruction CurrentInstruction
        {
            get => BaseViewModelSource?.CurrentInstruction;
            set
            {
                if (BaseViewModelSource != null)
                {
                    BaseViewModelSource.CurrentInstruction = value;
                }
            }
        }

        public ModuleModel CurrentModule
        {
            get => BaseViewModelSource?.CurrentModule;
            set
            {
                if (BaseViewModelSource != null)
                {
                    BaseViewModelSource.CurrentModule = value;
                }
            }
        }
        /// <summary>
        /// When true, GoToPreviousPage dismisses a modal page instead of popping the navigation
        /// stack.
        /// </summary>
        public bool IsModalPage { get; set; }
        public BaseInstructionViewModel BaseViewModelSource { get; set; }
        /// <summary>
        /// Position in the instruction tree; the navigation methods do nothing while it is null.
        /// </summary>
        public Modules.InstructionTreeNode CurrentNode { get; set; }

        /// <summary>
        /// Snapshot of the view model's loop counter, refreshed on construction and in GoToNextPage
        /// and used by OnDisappearing and GoToLoopStartPage.
        /// </summary>
        private int CurrentLoopIteration { get; set; }

        //Passing bool values to change NextButton properties
        public Action<bool, bool> UpdateHasNext { get; set; }

        /// <summary>
        /// Marks that this page started forward or loop navigation, so OnDisappearing can tell that
        /// apart from the user going back.
        /// </summary>
        bool isNextCalled;

        public InstructionBasePage()
        {
            InitializeComponent();
            // The lambda reads CurrentInstruction when the command runs, so help opens for
            // whatever instruction is current at tap time, not at construction.
            HelpCommand = new BlockingUIDelegateCommand(async () => await Navigator.GoToHelpPage(this.CurrentInstruction));

        }

        public InstructionBasePage(BaseInstructionViewModel viewModel)
            : this()
        {
            BaseViewModelSource = viewModel;
            // Most methods dereference BaseViewModelSource without a null check, so pages that
            // navigate need this constructor.
            CurrentLoopIteration = BaseViewModelSource.GetCurrentLoopIteration();
        }

        public async Task GoToNextPage(bool endTrace = false)
        {
            if (CurrentNode != null)
            {
                isNextCalled = true;

                // Re-read the counter before saving so the log and later OnDisappearing checks use
                // the view model's current value.
                CurrentLoopIteration = BaseViewModelSource.GetCurrentLoopIteration();

                BaseViewModelSource.SaveLogLoopedInstructions(CurrentNode);


                Modules.InstructionTreeNode nextNode = null;

                // For endTrace the walk begins at CurrentNode and moves right while nodes are
                // traceable. For example, A(traceable) → B(traceable) → C(not) stops at C, and a
                // run of traceable nodes with nothing after it ends at null.
                if (endTrace)
                {
                    var current = CurrentNode;
                    while (current?.InstructionData.IsTraceable == true)
                    {
                        current = current.GetNearestRightNode(current);
                    }
                    nextNode = current;
                }
                else
                {
                    nextNode = CurrentNode.GetNearestRightNode(CurrentNode);
                }

                if (nextNode != null)
                {
                    await Navigator.GoToNextInstructionAsync(nextNode);

                }
                else
                {
                    // With no node to the right, the footer is told there is no next step. The
                    // second flag says whether the current node sits in a loop, defaulting to
                    // false on nulls. It is marshalled to the main thread because the callback
                    // updates UI.
                    Device.BeginInvokeOnMainThread(() => UpdateHasNext?.Invoke(false, CurrentNode?.InstructionData?.IsInsideLoop ?? false));
                }


            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            // Undo one loop increment only when leaving backwards (no next call), past the first
            // pass (iteration > 0), from the loop's start instruction. For example, backing out of
            // the start instruction at iteration 2 sets the view model to 1.
            if (!isNextCalled && CurrentLoopIteration > 0 && CurrentInstruction != null && CurrentInstruction.Order == GlobalConstants.StartInstructionOrder)
            {
                BaseViewModelSource?.UpdateLoopIteration(CurrentLoopIteration - 1);
            }
            // Cleared on every disappearance so the next one is judged afresh.
            isNextCalled = false;
        }

        public async Task GoToLoopStartPage()
        {
            if (CurrentNode != null)
            {
                isNextCalled = true;
                // Jump target is the head of the enclosing loop rather than the next sibling.
                var nextNode = CurrentNode.FindNearestHead(CurrentNode);

                // The pass is logged under the current iteration and then the counter is advanced.
                // For example, at iteration 1 the logs are saved as pass 1 and the view model
                // moves to 2.
                BaseViewModelSource.UpdateLoopIteration(CurrentLoopIteration);

                BaseViewModelSource.SaveLogLoopedInstructions(CurrentNode);
                
                BaseViewModelSource.UpdateLoopIteration(CurrentLoopIteration + 1);
                
                await Navigator.GoToNextInstructionAsync(nextNode);

                // Runs after navigation completes: an empty list is appended to the parent's
                // looped log to collect the next pass's entries. nextNode and its Parent are
                // dereferenced here.
                nextNode.Parent.InstructionData.InstructionLog.LoopedInstructions.Add(new List<InstructionLogModel>());

            }
        }

        /// <summary>
        /// async void, so callers cannot await it or observe its completion.
        /// </summary>
        public async void GoToPreviousPage()
        {
            if (IsModalPage)
            {
                await Navigator.DismissModalPageAsync();
            }
            else
            {
                await Navigator.GoBackAsync();
            }
        }

        /// <summary>
        /// Expects CurrentNode to be set: it is dereferenced before any null check.
        /// </summary>
        public void UpdateFooterHasNext()
        {
            var nextNode = CurrentNode.GetNearestRightNode(CurrentNode);
            // The loop flag is true only at the end of a loop pass: the node is inside a loop, has
            // no next, and the node to its right is not in a loop. For example, the last step of a
            // loop followed by a normal step gives hasNext true and isLoop true.
            var isLoop = CurrentNode?.InstructionData?.IsInsideLoop == true && !CurrentNode.HasNext && !CheckRightNode(nextNode);
            var hasNext = nextNode != null;
            UpdateHasNext?.Invoke(hasNext, isLoop);
        }

        /// <summary>
        /// Returns false for a null node, so "no right node" counts as outside any loop.
        /// </summary>
        private bool CheckRightNode(Modules.InstructionTreeNode node)
        {
            bool isInsideLoop = false;
            if (node != null)
            {
                if (node.InstructionData.IsInsideLoop == true)
                {
                    isInsideLoop = true;
                }
            }

            return isInsideLoop;
        }

        public async Task OnFinish(bool isComplete = true)
        {
            // Loop steps go to the per-pass looped log, while other steps go to the current log
            // before the module log is created.
            if (this.CurrentNode.InstructionData.IsInsideLoop)
                BaseViewModelSource.SaveLogLoopedInstructions(this.CurrentNode);
            else
                BaseViewModelSource.AddToCurrentLog(CurrentNode.InstructionData);
            Microsoft.AppCenter.Analytics.Analytics.TrackEvent("FinishedModuleLog");
            // isComplete is passed through so partial runs can be recorded; nothing follows the
            // await, so ConfigureAwait(false) only affects where the task finishes.
            await BaseViewModelSource.CreateModuleLog(isComplete).ConfigureAwait(false);
        }

       /// <summary>
       /// Explicit INavHandler member that completes immediately without saving anything.
       /// </summary>
       async Task INavHandler.SaveLogAsync()
        {
   
        }
    }
}
