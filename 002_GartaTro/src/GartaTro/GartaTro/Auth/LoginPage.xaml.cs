/*
 * Login page code-behind that takes its view model from the app's container, binds it, passes it
 * an alert callback, and sizes two cards from the device width.
 */
namespace GartaTro.Auth
{
    using Autofac;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using System;
    using Xamarin.Essentials;

    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : ContentPage
    {
        public LoginPage()
        {
            InitializeComponent();

            LoginViewModel LoginViewModel = App.DiContainer.Resolve<LoginViewModel>();
            this.BindingContext = LoginViewModel;
            // The view model reports errors through this callback.
            LoginViewModel.LoginAction = NotifyError;
            AdjustCards();
        }

        private void AdjustCards()
        {
            // For example, a device width of 385 gives cards 180 wide and about 128.6 high.
            double mHeight = (((App)Application.Current).DeviceWidth - 25) / 2.8;
            double mWidth = (((App)Application.Current).DeviceWidth - 25) / 2;

            StoreCard.HeightRequest = UserCard.HeightRequest = mHeight;
            StoreCard.WidthRequest = UserCard.WidthRequest = mWidth;
        }

        private async void NotifyError(string Error, string Message, string buttonText)
        {

            // The alert is shown on the main thread, so the callback can be called from any
            // thread.
            await MainThread.InvokeOnMainThreadAsync(() => Application.Current.MainPage.DisplayAlert(Error, Message, buttonText));


        }
    }

}
