/*
 * Starts the Android app. It initialises the current-activity plugin and Xamarin.Forms, registers
 * the Android service implementations in the app's container builder, and starts the app with any
 * notification text from the launch intent. For the activity's lifetime it also listens for
 * Bluetooth adapter state changes.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content;
using Android.OS;
using Autofac;
using GartaTro.Droid.Services;
using GartaTro.Services;
using Plugin.CurrentActivity;
using Xamarin.Forms.Platform.Android;

namespace GartaTro.Droid
{
    [Activity(MainLauncher = true)]
    public class MainActivity : FormsAppCompatActivity
    {
        // The launch intent's extra, and the push's data, that hold a tapped notification.
        public const string NotificationExtra = "NotificationMessage";

        BluetoothStateReceiver bluetoothStateReceiver;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            CrossCurrentActivity.Current.Init(this, savedInstanceState);
            // Xamarin.Forms has to be initialised before new App() creates Forms objects.
            Xamarin.Forms.Forms.Init(this, savedInstanceState);

            var app = new App();
            // Each platform service is registered as one shared instance.
            app.containerBuilder.RegisterType<ThermalDeviceService>().As<IThermalDeviceService>().SingleInstance();
            app.containerBuilder.RegisterType<StatusBarColorService>().As<IStatusBarColorService>().SingleInstance();
            app.containerBuilder.RegisterType<PushNotificationService>().As<IPushNotificationService>().SingleInstance();
            app.containerBuilder.RegisterType<CookieStore>().As<ICookieStore>().SingleInstance();
            app.containerBuilder.RegisterType<LocalNotificationService>().As<ILocalNotificationService>().SingleInstance();
            // GetStringExtra gives null when the launch intent carries no notification.
            app.InitApplication(Intent.GetStringExtra(NotificationExtra));

            bluetoothStateReceiver = new BluetoothStateReceiver();
            RegisterReceiver(bluetoothStateReceiver, new IntentFilter(BluetoothAdapter.ActionStateChanged));

            LoadApplication(app);
        }

        protected override void OnDestroy()
        {
            // Unregistering here matches the registration in OnCreate, so the receiver doesn't
            // outlive the activity.
            UnregisterReceiver(bluetoothStateReceiver);
            base.OnDestroy();
        }
    }
}
