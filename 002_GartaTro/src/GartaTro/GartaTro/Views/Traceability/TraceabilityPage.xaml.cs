/*
 * Shows a two-tab page for new and existing entries, bound to a view model that drives navigation
 * and the header through callbacks set in the constructor. On appearing, the page copies the
 * status from the nearest head node's instruction log into the view model. The next-page callback
 * saves, then navigates.
 */
namespace GartaTro.Views
{
    using System;
    using System.Collections.Generic;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System.Collections.ObjectModel;
    using GartaTro.ViewModels;
    using GartaTro.Services;
    using GartaTro.Models;
    using GartaTro.Enums;
    using GartaTro.Locale;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TraceabilityPage: InstructionBasePage, INavHandler
    {
        private readonly TraceabilityViewModel viewModel;

        public TraceabilityPage(TraceabilityViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            footerNavView.NavHandler = this;
            var tabs = new List<Tab>
                     {
                         new Tab {Text = Strings.TraceabilityPage_New}, new Tab {Text = Strings.TraceabilityPage_Existing}
                     };
            mTabLayout.Tabs = new ObservableCollection<Tab>(tabs);
            BindingContext = this.viewModel = viewModel;
            // The view model calls these delegates to move on or to retitle the page.
            viewModel.GoToNextPage = ExecuteNextPageCommand;
            viewModel.ChangedHeaderText = ChangeHeaderText;
            footerNavView.OnFooterUpdated = hasNext => {
				footerNavView.IsOnlyBack = hasNext;
			};
        }

        private void ChangeHeaderText(string text)
        {
            // Besides the header, any retitle from the view model also forces the footer to
            // back-only.
            HeaderText = text;
            footerNavView.IsOnlyBack = true;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Any missing node, head, data or log leaves the status null.
            viewModel.CurrentStatus = CurrentNode?.FindNearestHead(CurrentNode)?.InstructionData?.InstructionLog?.TraceabilityStatusID;
        }

        private async void ExecuteNextPageCommand()
        {
            // Saving comes before the branch, so data is stored either way.
            viewModel.SaveData();
            // The flag passed is true only with a non-default status and a selected Traceability
            // item; a Default or null status always passes false.
            if (viewModel.CurrentStatus != null && viewModel.CurrentStatus != TraceabilityStatus.Default)
                await GoToNextPage(viewModel.selectedItem is Traceability);
            else
                await GoToNextPage(false);
        }
    }
}
