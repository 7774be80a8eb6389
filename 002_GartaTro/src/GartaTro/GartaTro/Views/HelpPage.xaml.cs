/*
 * Builds the help page from compiled XAML, binds it to the given view model, and makes itself the
 * footer's navigation handler.
 */
using GartaTro.Models;
using GartaTro.ViewModels;
using GartaTro.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class HelpPage : InstructionBasePage
    {
        public HelpPage(HelpViewModel viewModel)
        {
            InitializeComponent();
            BindingContext = viewModel;
            // Must follow InitializeComponent, which creates the XAML-named footerNavView field.
            footerNavView.NavHandler = this;
        }
    }
}
