/*
 * Displays an information step and binds it to the supplied view model. The tree-node constructor
 * also records the current instruction, node and module, and titles the page with the module name.
 * When the footer asks to save, the view model's log is saved.
 */
using GartaTro.Models;
using GartaTro.Modules;
using GartaTro.Services;
using GartaTro.ViewModels;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InformationPage : InstructionBasePage, INavHandler

    {
        InformationViewModel viewModel;
        public InformationPage(InformationViewModel viewModel, InstructionTreeNode treeNode, ModuleModel currentModule) : base(viewModel)
        {
            InitPage(viewModel);
            // Passes false twice, and is skipped when no handler is attached.
            UpdateHasNext?.Invoke(false,false);
            CurrentInstruction = treeNode.InstructionData;
            CurrentNode = treeNode;
            CurrentModule = currentModule;
            // The title stays null when no module is passed.
            NavTitleText = currentModule?.ModuleName;
        }

        /// <summary>
        /// Leaves the current instruction unset, so saving through the footer needs it set
        /// elsewhere first.
        /// </summary>
        public InformationPage(InformationViewModel viewModel) : base(viewModel)
        {
            InitPage(viewModel);
        }

        void InitPage(InformationViewModel viewModel) {
            InitializeComponent();
            footerNavView.NavHandler = this;
            this.viewModel = viewModel;
            BindingContext = this.viewModel;
        }
        async Task INavHandler.SaveLogAsync()
        {
            // Information-type instructions pass an empty string, and every other type passes
            // null.
            viewModel.SaveLog(CurrentInstruction.InstructionTypeID == (int)InstructionTypeID.Information ? string.Empty : null);
        }


    }
}
