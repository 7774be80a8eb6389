/*
 * Binds the photo instruction page to its view model and gives that view model alert callbacks
 * that open page dialogs. When the footer navigation asks the page to save, it saves through the
 * view model.
 */
using System.Threading.Tasks;
using GartaTro.Locale;
using GartaTro.Services;
using GartaTro.ViewModels;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoInstructionPage : InstructionBasePage, INavHandler
    {
        private readonly PhotoInstructionViewModel viewModel;

        public PhotoInstructionPage(PhotoInstructionViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            footerNavView.NavHandler = this;
            BindingContext = this.viewModel = viewModel;
            viewModel.DisplayAlert = async (title, message) => await DisplayAlert(title, message, Strings.Global_Ok);
            // The two-button dialog's task gives true for OK and false for Cancel.
            viewModel.DisplayAlertAsync = (title, message) => DisplayAlert(title, message, Strings.Global_Ok, Strings.Global_Cancel);
        }

        async Task INavHandler.SaveLogAsync()
        {
            viewModel.SaveData();
        }
    }
}
