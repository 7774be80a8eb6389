/*
 * Shows a staff log history page bound to the injected view model, whose callbacks the constructor
 * wires up. When the view model reports a completed selection, the page opens the log detail page
 * with the chosen display list. View model messages appear as alerts titled with the page title.
 */
using System;
using System.Collections.Generic;
using Autofac;
using GartaTro.Locale;
using GartaTro.Models;
using GartaTro.Services;
using GartaTro.ViewModels;
using Xamarin.Forms.Xaml;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class StaffLogHistoryPage : InstructionBasePage
    {
        private StaffLogHistoryViewModel viewModel;
        public StaffLogHistoryPage(StaffLogHistoryViewModel viewModel,
                                   IDisplayAlertService displayService)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            BindingContext = viewModel;
            footerNavView.NavHandler = this;
            // The footer offers only a back action.
            footerNavView.IsOnlyBack = true;


            // Falls back to an empty title when no module is selected or its name is null.
            NavTitleText = viewModel.SelectedModule?.ModuleName ?? "";


            this.viewModel.OnSelectionComplete = async (displayList) => 
            {
                await this.NavigateToInstructionDetial(displayList);
            };
            this.viewModel.DisplayMessage = (message) => 
            {
                displayService.ShowAlert(NavTitleText, message, Strings.Global_Cancel);

            };
        }

        private async System.Threading.Tasks.Task NavigateToInstructionDetial(List<InstructionDisplayModel> displayList)
        {
            // Navigate to instructions page
            var parameters = new List<Autofac.Core.Parameter>();

            // Autofac matches this by type to the detail page's constructor argument of the same
            // list type.
            parameters.Add(new TypedParameter(typeof(List<InstructionDisplayModel>), displayList));

            await Navigator.GoToPageWithParametersAsync<InstructionLogDetailPage>(parameters);
        }
    }
}
