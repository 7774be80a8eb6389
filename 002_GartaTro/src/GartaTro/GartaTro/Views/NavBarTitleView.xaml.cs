/*
 * Provides a custom navigation-bar title view whose bindable properties hold the title text,
 * visibility flags and commands. Four of the properties have static change callbacks that copy
 * each new value onto the named child elements title, logout and notificationView. The constructor
 * loads the XAML, assigns the menu and notification commands, then makes the view its own
 * BindingContext. The notification command navigates to the notification list and then hides the
 * indicator on the child view directly.
 */
using GartaTro.Commands;
using GartaTro.Services;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NavBarTitleView : ContentView
    {
        /// <summary>
        /// MenuVisible has no change callback, unlike the other visibility flags, so its value
        /// reaches the UI only through whatever binds to it.
        /// </summary>
        public bool MenuVisible
        {
            get { return (bool)GetValue(MenuVisibleProperty); }
            set { SetValue(MenuVisibleProperty, value); }
        }
        public bool IsLogoutVisible
        {
            get { return (bool)GetValue(IsLogoutVisibleProperty); }
            set { SetValue(IsLogoutVisibleProperty, value); }
        }
        public bool NotificationIndicatorVisibility
        {
            get { return (bool)GetValue(NotificationIndicatorVisibilityProperty); }
            set { SetValue(NotificationIndicatorVisibilityProperty, value); }
        }
        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }
        public ICommand MenuCommand
        {
            get { return (ICommand)GetValue(MenuCommandProperty); }
            set { SetValue(MenuCommandProperty, value); }
        }

        public ICommand LogoutCommand
        {
            get { return (ICommand)GetValue(LogoutCommandProperty); }
            set { SetValue(LogoutCommandProperty, value); }
        }

        public ICommand DisplayNotificationsCommand
        {
            get { return (ICommand)GetValue(DisplayNotificationsCommandProperty); }
            set { SetValue(DisplayNotificationsCommandProperty, value); }
        }

        public string TitleText
        {
            // Returns null, not an empty string, when the stored value is null; the declared
            // default is string.Empty.
            get { return GetValue(TitleTextProperty)?.ToString(); }
            set { SetValue(TitleTextProperty, value); }
        }

        public bool IsNotificationVisible
        {
            get { return (bool)GetValue(IsNotificationVisibleProperty); }
            set { SetValue(IsNotificationVisibleProperty, value); }
        }

        /// <summary>
        /// Each change is pushed to the title label by TitleTextChanged, so setting TitleText from
        /// code or a binding updates the label immediately.
        /// </summary>
        public static BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText),
            typeof(string),
            typeof(NavBarTitleView),
            defaultValue: string.Empty,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: TitleTextChanged);

        /// <summary>
        /// The command properties carry no callbacks; the view's own XAML reaches them through the
        /// self BindingContext.
        /// </summary>
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(NavBarTitleView), null, BindingMode.TwoWay);
        public static readonly BindableProperty LogoutCommandProperty = BindableProperty.Create(nameof(LogoutCommand), typeof(ICommand), typeof(NavBarTitleView), null, BindingMode.TwoWay);
        public static readonly BindableProperty DisplayNotificationsCommandProperty = BindableProperty.Create(nameof(DisplayNotificationsCommand), typeof(ICommand), typeof(NavBarTitleView), null, BindingMode.TwoWay);
        public static readonly BindableProperty MenuCommandProperty = BindableProperty.Create(nameof(MenuCommand), typeof(ICommand), typeof(NavBarTitleView), null, BindingMode.TwoWay);
        public static readonly BindableProperty MenuVisibleProperty = BindableProperty.Create(nameof(MenuVisible), typeof(bool), typeof(NavBarTitleView), true, BindingMode.TwoWay);

        /// <summary>
        /// Change callbacks run only when a value differs from the current one, so the default true
        /// is never pushed to the logout element; it keeps its XAML state until false is set.
        /// </summary>
        public static BindableProperty IsLogoutVisibleProperty = BindableProperty.Create(nameof(IsLogoutVisible),
            typeof(bool),
            typeof(NavBarTitleView),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: IsLogoutVisibilityChanged);

        public static BindableProperty IsNotificationVisibleProperty = BindableProperty.Create(nameof(IsNotificationVisible),
            typeof(bool),
            typeof(NavBarTitleView),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: IsNotificationVisibleChanged);

        /// <summary>
        /// A default of true means setting true again raises no callback, even if the indicator on
        /// notificationView was hidden directly.
        /// </summary>
        public static BindableProperty NotificationIndicatorVisibilityProperty = BindableProperty.Create(nameof(NotificationIndicatorVisibility),
            typeof(bool),
            typeof(NavBarTitleView),
            defaultValue: true,
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: NotificationIndicatorVisibilityChanged);

        public NavBarTitleView()
        {
            InitializeComponent();

            // Opening the menu sets the static RootMasterDetailPage.MenuIsPresented flag, so no
            // reference to the hosting page instance is needed.
            MenuCommand = new Command(() =>
            {
                RootMasterDetailPage.MenuIsPresented = true;
            });

            // The indicator is cleared only after navigation completes, and on the child view
            // itself: NotificationIndicatorVisibility keeps its old value, so a later assignment
            // of that same value fires no callback and will not restore the indicator.
            DisplayNotificationsCommand = new BlockingUIDelegateCommand(async () =>
            {
                await Navigator.GoToNotificationList();
                notificationView.IsNotificationIndicatorVisible = false;
            });

            // Using the view itself as BindingContext lets bindings inside its XAML resolve
            // against these properties, such as MenuCommand and DisplayNotificationsCommand.
            this.BindingContext = this;
        }

        static void TitleTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as NavBarTitleView).title.Text = newValue?.ToString();
        }

        /// <summary>
        /// The unboxing cast assumes a bool; the named child fields are set by InitializeComponent,
        /// which runs in the constructor before any later value change.
        /// </summary>
        static void IsLogoutVisibilityChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as NavBarTitleView).logout.IsVisible = (bool)newValue;
        }

        static void IsNotificationVisibleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as NavBarTitleView).notificationView.IsVisible = (bool)newValue;
        }

        static void NotificationIndicatorVisibilityChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as NavBarTitleView).notificationView.IsNotificationIndicatorVisible = (bool)newValue;
        }
    }
}
