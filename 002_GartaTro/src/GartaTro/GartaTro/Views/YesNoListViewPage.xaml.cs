/*
 * Shows a selectable list bound to the given view model, serves as its own footer's navigation
 * handler for saving, and re-evaluates the Next button's state whenever the selection changes.
 */
using System.Threading.Tasks;
using GartaTro.Services;
using GartaTro.ViewModels;
using UltimateXF;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class YesNoListViewPage : InstructionBasePage, INavHandler
    {
        private CustomListViewModel viewModel;

        public YesNoListViewPage(CustomListViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            HeaderTextColor = (Color)Application.Current.Resources["disabledText"];
            this.viewModel = viewModel;
            // Lets the footer call back into this page, which saves through the view model.
            footerNavView.NavHandler = this;
            BindingContext = viewModel;
        }

        async Task INavHandler.SaveLogAsync()
        {
            // There is no await here, so the save runs synchronously before the task completes.
            viewModel.SaveData();
        }

        private void SelectionChanged(object sender, System.EventArgs e)
        {
            viewModel.UpdateIsNextEnabled();
        }
    }
}
