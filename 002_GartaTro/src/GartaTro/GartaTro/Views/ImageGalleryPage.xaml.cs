/*
 * Builds a gallery screen from its XAML layout, makes the page handle its footer's navigation, and
 * binds the given view model.
 */
using CarouselView.FormsPlugin.Abstractions;
using GartaTro.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageGalleryPage : InstructionBasePage
    {
        private readonly ImageGalleryViewModel viewModel;

        public ImageGalleryPage(ImageGalleryViewModel viewModel)
        {
            InitializeComponent();

            // Must follow InitializeComponent, which creates footerNavView from the XAML.
            footerNavView.NavHandler = this;
            BindingContext = this.viewModel = viewModel;
        }
    }
}
