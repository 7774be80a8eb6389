/*
 * Checks a staff member's four-digit PIN and, on a match, moves the session into its module flow.
 * OK taps run PerformOnOkTapped through a command built in the constructor. The shared
 * ContextHolder supplies the expected PIN and decides the route: the current module's first
 * instruction when nothing is in progress, otherwise the page for resuming logs. The unlock page
 * then leaves the navigation stack, and the view always gets the result.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows.Input;
using Autofac;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using MobileComponents;
using Microsoft.AppCenter.Analytics;
using GartaTro.Extensions;
using GartaTro.Services;
using GartaTro.Commands;
using GartaTro.Models;
using GartaTro.ViewModels;
using GartaTro.Modules;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PinUnlockPage : ContentPage
    {
        /// <summary>
        /// Shared session state that supplies the staff PIN and module progress, and is updated
        /// before navigating away.
        /// </summary>
        private ContextHolder context;

        private ICommand OnPinConfirmedCommand { get; set; }

        public PinUnlockPage(ContextHolder context)
        {
            InitializeComponent();
            this.context = context;
            OnPinConfirmedCommand = new BlockingUIDelegateCommand<EventArgs>(PerformOnOkTapped);
        }

        private async void PinUnlockView_OnCancelTapped(object sender, EventArgs e)
        {
            await Navigator.GoBackAsync();
        }

        private void PinUnlockView_OnOkTapped(object sender, EventArgs e)
        {
            OnPinConfirmedCommand.Execute(e);
        }

        private async Task PerformOnOkTapped(EventArgs e)
        {
            // Starts as invalid, so every failed check below reports an incorrect PIN; only a full
            // match clears it.
            bool IsPinInvalid = true;
            if (e != null)
            {
                if (e is PinOkEventArgs model)
                {
                    // Digits 1,2,3,4 join to "1234", which must equal the staff Pin exactly; any
                    // other count fails.
                    if (model.pinList.Count == 4)
                    {
                        if (string.Join("", model.pinList?.ToArray()).Equals(context.CurrentStaff.Pin))
                        {
                            IsPinInvalid = false;
                            context.CurrentLoopIteration = 0;
                            // No in-progress logs means a fresh start with a new timer; otherwise
                            // the logs are passed to the resume page.
                            if (context.InProgressModules.IsNullOrEmpty())
                            {
                                Analytics.TrackEvent("StartedNewModuleLog");
                                context.IsModuleInProgress = false;
                                context.IsNewTimer = true;
                                await Navigator.GoToNextInstructionAsync(InstructionTreeNode.PopulateTreeNodeFromInstructions(context.CurrentModule?.Instruction));
                            }
                            else
                            {
                                Analytics.TrackEvent("ResumingModuleLog");
                                context.IsNewTimer = false;
                                await Navigator.GoToPageWithVmAsync<InProgressModulePage, InProgressModuleViewModel>(new List<TypedParameter>()
                                {
                                    new TypedParameter(typeof(List<ModuleLogModel>), context.InProgressModules),
                                }, false, true);
                            }
                            // Runs after navigation, so this page is not left in the back stack.
                            Navigator.RemovePageFromStack(this);
                        }
                    }
                }
            }
            // Also runs on success, passing false.
            pinUnlockView.HandleIncorrectPin(IsPinInvalid);
        }
    }
}
