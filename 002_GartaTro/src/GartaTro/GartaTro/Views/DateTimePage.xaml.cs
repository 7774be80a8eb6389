/*
 * Binds a date-time page to its view model and registers itself as the footer's navigation
 * handler, so the footer's save action stores the view model's data.
 */
using System.Threading.Tasks;
using GartaTro.Services;
using GartaTro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro {
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DateTimePage : InstructionBasePage, INavHandler {
		DateTimeViewModel viewModel;
		
		public DateTimePage (DateTimeViewModel viewModel) : base (viewModel) {
			InitializeComponent ();
			this.viewModel = viewModel;
			footerNavView.NavHandler = this;
			BindingContext = viewModel;
		}

		/// <summary>
		/// Runs SaveData synchronously, so the returned task is already complete when it is
		/// awaited.
		/// </summary>
		async Task INavHandler.SaveLogAsync () {
			viewModel.SaveData ();
		}
	}
}
