/*
 * Shows an animated splash page, then routes the user by stored state. The logo fades in and
 * slides up, then a dot animation fades in, and only after both does the page check the token
 * store. A valid token with the sync flag set waits for every cache fetch task and then opens the
 * master-detail view. A valid token without the flag goes to sync, and an invalid token goes to
 * login.
 */
using Autofac;
using MobileComponents;
using GartaTro.Auth;
using GartaTro.Cache;
using GartaTro.Services;
using System;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SplashScreen : ContentPage
    {
        private readonly ITokenStore tokenStore;

        private const uint AnimationDuration = 1000;
        private const int translationY = 50;

        public SplashScreen()
        {
            tokenStore = App.DiContainer.Resolve<ITokenStore>();
            InitializeComponent();

            //Hide animation and logos
            dotAnimationView.Opacity = 0;
            logoImageView.Opacity = 0;
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // A blank "logo" resource falls back to the bundled icon; otherwise the image
                // binds dynamically to that resource, so a later change to the base64 string also
                // updates the image.
                if (string.IsNullOrWhiteSpace((string)Xamarin.Forms.Application.Current.Resources["logo"]))
                    dashboardLogo.Source = PngConstants.DashboardIcon;
                else
                    dashboardLogo.SetDynamicResource(ExtendedImageView.Base64StringProperty, "logo");
            });

            // Each animation is awaited, so the three 1000 ms steps run one after another, about
            // three seconds in all; the slide moves the logo up by 50 from its current
            // TranslationY.
            await logoImageView.FadeTo(1, AnimationDuration, Easing.Linear);
            await logoImageView.TranslateTo(0, logoImageView.TranslationY - translationY, AnimationDuration, Easing.Linear);

            await dotAnimationView.FadeTo(1, AnimationDuration, Easing.Linear);

            if (tokenStore.IsTokenValid())
            {
                // The flag defaults to false, so when no value is stored a user with a valid token
                // is sent to sync.
                bool isSynced = Preferences.Get(GlobalConstants.PreferencesKey.IsSynced, false);

                if (isSynced)
                {
                    await Task.WhenAll(App.DiContainer.Resolve<ICacheProxy>().GetAllFetchTask(false)).ConfigureAwait(false);
                    Navigator.InitializeMasterDetail();
                }
                else
                {
                    Navigator.GoToSync();
                }
            }
            else
            {
                Navigator.GoToLogin();
            }
        }
    }
}
