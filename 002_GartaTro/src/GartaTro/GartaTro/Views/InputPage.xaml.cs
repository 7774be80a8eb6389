/*
 * Shows the input form bound to its view model and handles the footer's save request by storing
 * the input through that view model.
 */
using System.Threading.Tasks;
using GartaTro.Services;
using GartaTro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InputPage : InstructionBasePage, INavHandler
    {
        InputViewModel viewModel;

        public InputPage(InputViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();

            this.viewModel = viewModel;
            // This must follow InitializeComponent, which creates footerNavView.
            footerNavView.NavHandler = this;

            BindingContext = viewModel;
        }

        /// <summary>
        /// Explicit implementation, reachable only through an INavHandler reference such as the
        /// footer's.
        /// </summary>
        async Task INavHandler.SaveLogAsync()
        {
            viewModel.SaveInputData();
        }
    }
}
