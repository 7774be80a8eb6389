/*
 * Page showing temperature input. It passes its view model to the base page, handles the footer
 * navigation so saving goes to the view model, and forwards appear and disappear events to the
 * view model.
 */
using System.Threading.Tasks;
using GartaTro.Services;
using GartaTro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TempraturePage : InstructionBasePage, INavHandler
    {
        private TemperatureViewModel viewModel;

        public TempraturePage(TemperatureViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            this.viewModel = viewModel;
            // Footer navigation calls back into this page's INavHandler implementation, which
            // reaches SaveLogAsync.
            this.footerNavView.NavHandler = this;
            this.BindingContext = viewModel;
        }

        async Task INavHandler.SaveLogAsync()
        {
            this.viewModel.SaveTempratureData();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            viewModel.PerFormOnAppear();
            // Focus is set after the view model's appear logic has run.
            this.temperatureView.PerformEntryFocus();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            viewModel.PerformOnDisappear();
        }
    }
}
