/*
 * Page code-behind that binds a SignatureViewModel and acts as its footer's navigation handler,
 * passing save requests to the view model's SaveData.
 */
using System.Threading.Tasks;
using GartaTro.Services;
using GartaTro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SignaturePage : InstructionBasePage, INavHandler
    {
        private SignatureViewModel viewModel;

        public SignaturePage(SignatureViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            // Set after InitializeComponent, which creates footerNavView from the XAML.
            this.footerNavView.NavHandler = this;
            this.viewModel = viewModel;
            BindingContext = viewModel;
        }

        async Task INavHandler.SaveLogAsync()
        {
            // Runs synchronously; the returned task completes once SaveData returns.
            viewModel.SaveData();
        }
    }
}
