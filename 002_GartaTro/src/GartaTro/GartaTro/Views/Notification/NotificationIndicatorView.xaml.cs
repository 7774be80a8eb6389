/*
 * A content view that shows a notification indicator with a bindable visibility flag, icon color
 * and command. The constructor records the indicator's starting scale and subscribes to a
 * messaging-center message. Each such message makes the indicator visible and runs a
 * vibrate-and-pulse animation on the main thread. A property callback copies the icon color
 * straight onto the icon image.
 */
namespace GartaTro.Views {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    using Xamarin.Essentials;
    using GartaTro.Models;
    using System;
    using System.Windows.Input;
    
    
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Compile)]
    public partial class NotificationIndicatorView : global::Xamarin.Forms.ContentView {
        
        /// <summary>
        /// Base scale of the indicator, read once after the XAML loads so every pulse returns to
        /// this size.
        /// </summary>
        private double scale;
        
        /// <summary>
        /// Defaults to false, so the indicator stays hidden until a binding or a received message
        /// sets it.
        /// </summary>
        public static readonly BindableProperty IsNotificationIndicatorVisibleProperty = BindableProperty.Create(nameof(IsNotificationIndicatorVisible), typeof(bool), typeof(NotificationIndicatorView), default(bool), BindingMode.OneWay);

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(NotificationIndicatorView), defaultBindingMode: BindingMode.OneWay);

        public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(NotificationIndicatorView), null, BindingMode.OneWay);
        
        public static readonly BindableProperty NotificationIconColorProperty = BindableProperty.Create(nameof(NotificationIconColor), typeof(Color), typeof(NotificationIndicatorView), defaultBindingMode: BindingMode.OneWay, propertyChanging: NotificationIconColorPropertyChanged);
        
        public NotificationIndicatorView()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because notificationIndicator only exists after the
            // XAML is loaded.
            scale = notificationIndicator.Scale;
            // Only the arrival of a message matters here; the notification payload is ignored.
            MessagingCenter.Subscribe<string, NotificationsListDisplayModel>(GlobalConstants.MessagingCenterMessageKeys.NotificationMessageCenterKey, GlobalConstants.MessagingCenterMessageKeys.NotificationMessageCenterSubscriberKey, (sender, notification) =>
            {
                this.IsNotificationIndicatorVisible = true;
                PerformScalling();
            });
        }

        public ICommand Command
        {
            get 
            { 
                return (ICommand)GetValue(CommandProperty); 
            }
            set
            {
                SetValue(CommandProperty, value);
            }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }

            set { SetValue(CommandParameterProperty, value); }
        }

        public bool IsNotificationIndicatorVisible
        {
            get { return (bool)GetValue(IsNotificationIndicatorVisibleProperty); }
            set { SetValue(IsNotificationIndicatorVisibleProperty, value); }
        }
        
        public Color NotificationIconColor
        {
            get { return (Color)GetValue(NotificationIconColorProperty); }
            set { SetValue(NotificationIconColorProperty, value); }
        }

        /// <summary>
        /// The returned task is not awaited, so the caller returns at once while the animation runs
        /// on the main thread.
        /// </summary>
        public void PerformScalling()
        {
            Device.InvokeOnMainThreadAsync(async () =>
            {
                Vibration.Vibrate();
                // Grows to twice the base scale over 500 ms, then shrinks back over 500 ms; for
                // example, a base of 0.8 goes to 1.6 and back to 0.8.
                await notificationIndicator.ScaleTo(scale * 2, 500);
                await notificationIndicator.ScaleTo(scale, 500);
            });
        }

        /// <summary>
        /// Registered as propertyChanging, so it runs before the new value is stored and therefore
        /// reads newValue, not NotificationIconColor.
        /// </summary>
        static void NotificationIconColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            NotificationIndicatorView control = bindable as NotificationIndicatorView;
            if (newValue != null)
            {
                control.notificationIcon.ImageColor = (Color)newValue;
            }
        }
    }
}
