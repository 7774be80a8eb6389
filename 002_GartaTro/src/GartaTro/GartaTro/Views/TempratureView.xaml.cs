/*
 * Shows an editable temperature entry beside a unit label and exposes both as bindable string
 * properties. TempratureUnit pushes each new value into the Unit label through its change
 * callback. InputValue copies the entry text outward on every edit and writes values set from code
 * back into the entry. The constructor seeds the value after InitializeComponent, which must run
 * first because the callback touches entryView.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
namespace GartaTro.Views {
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TempratureView : ContentView {
        public TempratureView() {
            this.InitializeComponent();
            // Goes through the property so that the callback also puts the starting value into the
            // entry.
            InputValue = "24";
        }

        public static BindableProperty TempratureUnitProperty = BindableProperty.Create(nameof(TempratureUnit), typeof(string), typeof(TempratureView), string.Empty, BindingMode.TwoWay, null, TempratureUnitChanged);
        public string TempratureUnit
        {
            get
            {
                return (string)GetValue(TempratureUnitProperty);
            }

            set
            {
                SetValue(TempratureUnitProperty, value);
            }
        }

        private static void TempratureUnitChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as TempratureView;
            view.Unit.Text = (string)newValue;
        }

        private Color GetColor(bool isSelected)
        {
            if (!isSelected)
            {
                return (Color)Application.Current.Resources["disabledText"];
            }
            else
            {
                return (Color)Application.Current.Resources["primaryBlack"];
            }
        }

        /// <summary>
        /// OneWayToSource lets a binding receive the typed text but never lets the source drive it.
        /// </summary>
        public static BindableProperty InputValueProperty = BindableProperty.Create(nameof(InputValue), typeof(string), typeof(TempratureView), string.Empty, BindingMode.OneWayToSource, null, InputValueUpdated);
        public string InputValue
        {
            get
            {
                return GetValue(InputValueProperty).ToString();
            }

            set
            {
                SetValue(InputValueProperty, value);
            }
        }

        private static void InputValueUpdated(BindableObject bindable, object oldValue, object newValue)
        {
            var view = bindable as TempratureView;
            view.entryView.Text = newValue.ToString();
        }

        void Entry_TextChanged(object sender, TextChangedEventArgs e)
        {
            // The echo back into entryView ends here, because setting a value equal to the current
            // one raises no further change.
            InputValue = e.NewTextValue;
        }

        /// <summary>
        /// Performs the entry focus.
        /// </summary>
        public void PerformEntryFocus()
        {
            // A disabled view ignores the request.
            if (this.IsEnabled)
            {
                this.entryView.Focus();
            }
        }
    }
}
