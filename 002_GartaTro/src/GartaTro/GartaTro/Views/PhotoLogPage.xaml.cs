/*
 * Binds the photo log page to its view model, which the base page also gets, and makes the page
 * its footer's navigation handler.
 */
using GartaTro.ViewModels;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PhotoLogPage : InstructionBasePage
    {
        public PhotoLogPage(PhotoLogViewModel viewModel) : base(viewModel)
        {
            InitializeComponent();
            footerNavView.NavHandler = this;
            BindingContext = viewModel;
        }
    }
}
