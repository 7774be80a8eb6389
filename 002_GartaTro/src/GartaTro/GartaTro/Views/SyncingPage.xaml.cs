/*
 * Shows sync progress under a localized title, binds a view model resolved from the app's Autofac
 * container, and ignores the hardware back button until that view model enables next.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GartaTro.Locale;
using Autofac;
using GartaTro.ViewModels;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SyncingPage : InstructionBasePage
    {
        private SyncingViewModel viewModel;
        public SyncingPage()
        {
            InitializeComponent();

            NavTitleText = Strings.SyncingPage_Title;

            using (var scope = App.DiContainer.BeginLifetimeScope())
            {
                // Kept in a field so OnBackButtonPressed can read IsNextEnabled.
                viewModel = scope.Resolve<SyncingViewModel>();
                BindingContext = viewModel;
            }
        }


        /// <summary>
        /// You can disable back button during certain operations here.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            if (viewModel.IsNextEnabled == false)
            {
                // Returning true marks the press as handled, so back navigation is blocked; false
                // allows it.
                return true;
            }

            return false;
        }
    }
}
