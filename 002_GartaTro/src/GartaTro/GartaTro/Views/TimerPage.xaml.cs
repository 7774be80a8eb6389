/*
 * Shows a timer page bound to a TimerViewModel and records how the timer log gets synced. Saving
 * through the footer navigation marks the log as complete. Leaving the page any other way syncs it
 * as incomplete.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Threading.Tasks;
using GartaTro.ViewModels;
using GartaTro.Services;
using GartaTro.Views;
using System;

namespace GartaTro
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TimerPage : InstructionBasePage, INavHandler
	{
		TimerViewModel viewModel;
		/// <summary>
		/// Set only by the footer's save path, so OnDisappearing skips its incomplete sync.
		/// </summary>
		bool isNextCalled;
		public TimerPage(TimerViewModel viewModel) : base(viewModel)
		{
			InitializeComponent();
			BindingContext = viewModel;
			this.viewModel = viewModel;

			footerNavView.NavHandler = this;

			this.viewModel.OnPartialLogSaved = async () =>
			{
				await OnFinish(false);
			};
		}

		async Task INavHandler.SaveLogAsync()
		{
			isNextCalled = true;
			await viewModel.SyncTimerLog(true);
		}

		protected override void OnAppearing()
		{
			base.OnAppearing();
			// Runs on every appearance, so the timer is re-checked whenever the page returns to
			// view.
			viewModel.ValidateTimer();
		}

		protected override void OnDisappearing()
		{
			base.OnDisappearing();
			// Assume that incomplete timer == stop timer immediately by user.
			if (!isNextCalled)
			{
				viewModel.SyncTimerLog(false);
			}
		}

		async void GoToDashboard_Clicked(object sender, EventArgs e)
		{
			// Disposes the timer before navigating, so OnDisappearing's later sync runs after
			// disposal.
			viewModel.DisposeTimer();
			await Navigator.GoToDashboard(true);
		}
	}
}
