/*
 * Page that shows a searchable list and moves the user forward once the view model asks it to. The
 * constructor connects the footer navigation and hands the view model a callback to
 * PerformNavigation. SetIsStaff stores a staff flag and sets the titles, but the view model only
 * receives the flag later, when the page appears.
 */
using System.Threading.Tasks;
using GartaTro.Locale;
using GartaTro.Models;
using GartaTro.Services;
using GartaTro.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms.Xaml;

namespace GartaTro
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchListPage : InstructionBasePage, INavHandler
    {
        private readonly SearchListViewModel viewModel;
        private bool isStaff = false;
        private readonly ContextHolder contextHolder;

        public SearchListPage(SearchListViewModel viewModel, ContextHolder contextHolder) : base(viewModel)
        {
            this.viewModel = viewModel;
            this.contextHolder = contextHolder;
            // Selection is cleared before the view is built, so a reused view model starts with
            // nothing selected.
            viewModel.ClearListSelection();
            InitializeComponent();

            footerNavView.NavHandler = this;
            footerNavView.IsNextEnabled = false;
            // When the footer reports hasNext as true, it shows only the Back button.
            footerNavView.OnFooterUpdated = (hasNext) =>
            {
                footerNavView.IsOnlyBack = hasNext;
            };

            // The view model calls this delegate to trigger navigation.
            viewModel.GoToNextPageCommand = PerformNavigation;
            BindingContext = viewModel;
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (viewModel != null)
            {
                viewModel.isStaff = isStaff;
            }
        }

        public void SetIsStaff(bool isStaff)
        {
            this.isStaff = isStaff;
            if (this.isStaff)
                NavTitleText = contextHolder.CurrentModule.ModuleName;
            HeaderText = Strings.StorePinPage_Title;
            viewModel.UpdateStaffList();
        }

        async Task INavHandler.SaveLogAsync()
        {
            // Nothing is awaited here, so the save runs synchronously before the task completes.
            viewModel.SaveData();
        }

        public async void PerformNavigation()
        {
            // Next is enabled first, then GoToNextPage is awaited with false.
            footerNavView.IsNextEnabled = true;
            await GoToNextPage(false);
        }
    }
}
