/*
 * Shows either a single-line or a multi-line text input and copies what the user types into a
 * two-way bindable text property. Setting the multiline flag swaps which input is visible and
 * resizes the container. The numeric flag sets the keyboard on both inputs, so the choice survives
 * a later mode swap.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views {
    
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InputView : ContentView {

        public InputView() {
            InitializeComponent();
            // Property-changed callbacks do not run for a default value, so this visibility holds
            // until IsMulitline is first set to a different value.
            this.singleLineInput.IsVisible = false;
        }
        
        public bool IsMulitline {
            get {
                return ((bool)(this.GetValue(IsMultilineProperty)));
            }
            set {
                this.SetValue(IsMultilineProperty, value);
            }
        }

        public bool IsNumeric {
            get {
                return ((bool)(this.GetValue(IsNumericProperty)));
            }
            set {
                this.SetValue(IsNumericProperty, value);
            }
        }

        public string InputText {
            get {
                return this.GetValue(InputTextProperty)?.ToString();
            }
            set {
                this.SetValue(InputTextProperty, value);
            }
        }

        public static BindableProperty InputTextProperty = BindableProperty.Create(nameof(InputText), 
            typeof(string), typeof(InputView), string.Empty, BindingMode.TwoWay);

        public static readonly BindableProperty IsMultilineProperty =
            BindableProperty.Create(nameof(IsMulitline), typeof(bool), typeof(InputView), false, BindingMode.TwoWay, propertyChanged: MultilineInputSet);

        public static readonly BindableProperty IsNumericProperty =
            BindableProperty.Create(nameof(IsNumeric), typeof(bool), typeof(InputView), false, BindingMode.TwoWay, propertyChanged: IsNumericSet);

        private static void IsNumericSet(BindableObject bindable, object oldValue, object newValue)
        {
            var inputView = bindable as InputView;
            (bindable as InputView).singleLineInput.Keyboard = (bool)newValue ? Keyboard.Numeric : Keyboard.Default;
            // Both inputs get the keyboard because only one is visible at a time, and the flag
            // must still apply after switching modes.
            inputView.multiLineInput.Keyboard = (bool)newValue ? Keyboard.Numeric : Keyboard.Default;
        }

        private static void MultilineInputSet(BindableObject bindable, object oldValue, object newValue)
        {
            var inputView = bindable as InputView;
            inputView.multiLineInput.IsVisible = (bool)newValue;
            inputView.singleLineInput.IsVisible = !(bool)newValue;
            // The property already holds the new value when this callback runs, so true gives a
            // height of 120 and false gives 40.
            inputView.containerLayout.HeightRequest = inputView.IsMulitline ? 120 : 40;
        }

        private void Input_TextChanged(object sender, Xamarin.Forms.TextChangedEventArgs e)
        {
            // InputText binds two-way, so each edit is pushed to the bound source.
            InputText = e.NewTextValue;
        }
    }
}
