/*
 * Shows a list page bound to the given view model. The footer's Next button starts disabled and is
 * enabled only when the view model calls its GoToNextPage callback. Saving through the footer
 * navigation passes to the view model's SaveData.
 */
using GartaTro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using GartaTro.Services;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class  CorrectiveActionListPage : InstructionBasePage, INavHandler
    {
        CustomListViewModel viewModel;
        BaseInstructionViewModel baseViewModel;
 
  
        public CorrectiveActionListPage(CustomListViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            BindingContext = viewModel;
            footerNavView.NavHandler = this;

            // Clears any earlier selection, so Next stays disabled until the view model signals
            // again.
            viewModel.ClearListSelection();
            footerNavView.IsNextEnabled = false;
            viewModel.GoToNextPage = () =>
            {
                footerNavView.IsNextEnabled = true;
            };
        }

        /// <summary>
        /// The footer navigation calls this because the constructor registers the page as its
        /// handler.
        /// </summary>
        async Task INavHandler.SaveLogAsync()
        {
            viewModel.SaveData();
        }
    }
}
