/*
 * Builds an in-progress module page on the instruction base page with a back-only footer, and
 * takes itself off the navigation stack once forward navigation completes.
 */
using GartaTro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InProgressModulePage : InstructionBasePage, Services.INavHandler
	{
		public InProgressModulePage(InProgressModuleViewModel viewModel) : base(viewModel)
		{
			InitializeComponent();
			BindingContext = viewModel;
			footerNavView.NavHandler = this;
			footerNavView.IsOnlyBack = true;
		}

		System.Threading.Tasks.Task Services.INavHandler.GoToNextPage(bool endTrace)
		{
			return this.GoToNextPage(endTrace).ContinueWith(res =>
			{
				// Rethrows any failure from GoToNextPage, so the page is only removed after
				// navigation succeeds, and the returned task faults otherwise.
				res.GetAwaiter().GetResult();
				Services.Navigator.RemovePageFromStack(this);
			});
		}
	}
}
