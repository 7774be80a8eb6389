/*
 * A four-digit PIN entry view. It builds its keypad in code, uses a PinUnlockViewModel as its
 * binding context, and reports close, cancel and OK through events. A digit button runs
 * viewModel.PinKeyPressedCommand, which appends to PinKeyList and calls back into
 * ChangePinPlaceholderColor to recolour one of box1..box4 and hide the error text. OK passes the
 * entered digits in PinOkEventArgs. The consumer checks them and calls HandleIncorrectPin(true) to
 * shake the view, empty the list, reset the boxes and show InValidPinText. ShakeCommand must be
 * assigned before that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileComponents
{
    [XamlFilePath("platforms/common/PinUnlockView.xaml")]
    public partial class PinUnlockView : ContentView
    {
        /// <summary>
        /// Assigned by the consumer. HandleIncorrectPin calls CanExecute on it directly, so it must
        /// be set before that method is called.
        /// </summary>
        public ICommand ShakeCommand { get; set; }

        /// <summary>
        /// Created in the constructor and used as BindingContext. TitleText and InValidPinText
        /// changes are copied into it.
        /// </summary>
        private PinUnlockViewModel viewModel;
        public event EventHandler OnCloseTapped;
        public event EventHandler OnCancelTapped;
        public event EventHandler OnOkTapped;

        /// <summary>
        /// Each change is copied into viewModel.PageTitle by TitleTextPropertyChanged.
        /// </summary>
        public static BindableProperty TitleTextProperty = BindableProperty.Create("TitleText",
                                                                           typeof(string),
                                                                           typeof(PinUnlockView),
                                                                           string.Empty,
                                                                           BindingMode.TwoWay,
                                                                           propertyChanged: TitleTextPropertyChanged);

        /// <summary>
        /// Each change is copied into viewModel.PinInvalidText by InValidPinTextPropertyChanged.
        /// </summary>
        public static BindableProperty InValidPinTextProperty = BindableProperty.Create("InValidPinText",
                                                                   typeof(string),
                                                                   typeof(PinUnlockView),
                                                                   string.Empty,
                                                                   BindingMode.TwoWay,
                                                                   propertyChanged: InValidPinTextPropertyChanged);

        public string TitleText
        {
            get => (string)GetValue(TitleTextProperty);
            set
            {
                SetValue(TitleTextProperty, value);
            }
        }

        public string InValidPinText
        {
            get => (string)GetValue(InValidPinTextProperty);
            set
            {
                SetValue(InValidPinTextProperty, value);
            }
        }

        /// <summary>
        /// Does nothing when doPerform is false or ShakeCommand refuses. The order is shake, empty
        /// the digit list, reset the boxes, then show the error.
        /// </summary>
        public void HandleIncorrectPin(bool doPerform)
        {
            if (doPerform && ShakeCommand.CanExecute(null))
            {
                ShakeCommand.Execute(null);
                // ClearAllPinCommand raises no per-digit callback, so the boxes are reset
                // separately on the next line.
                viewModel.ClearAllPinCommand.Execute(null);
                // The reset is queued on the main thread, so it runs after this method returns.
                Device.BeginInvokeOnMainThread(ClearAllPinPlaceholderColor);
                // The error stays visible until the next digit entry or single-digit clear, whose
                // callback sets it back to false.
                ErrorTextVisibility = true;
            }
        }

        bool errorTextVisibility;
        public bool ErrorTextVisibility
        {
            get { return errorTextVisibility; }
            set
            {
                errorTextVisibility = value;
                OnPropertyChanged(nameof(ErrorTextVisibility));
            }
        }

        private static void TitleTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PinUnlockView)bindable;
            // A null value becomes a null PageTitle.
            control.viewModel.PageTitle = newValue?.ToString();
        }

        private static void InValidPinTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (PinUnlockView)bindable;
            control.viewModel.PinInvalidText = newValue?.ToString();
        }

        public PinUnlockView()
        {
            // This must run before AddNumPadView and before any digit callback, because
            // numPadContainerLayout and box1..box4 come from the XAML.
            InitializeComponent();
            // The callback receives the 1-based position touched and whether it was cleared. It
            // recolours that box and hides the error text.
            viewModel = new PinUnlockViewModel((int position, bool isFilled) =>
                {
                    ChangePinPlaceholderColor(position, isFilled);
                    ErrorTextVisibility = false;
                });
            BindingContext = viewModel;
            // The view model's close command is re-raised to consumers as OnCloseTapped.
            viewModel.OnCloseIconCommand += ViewModel_OnCloseIconCommand;
            AddNumPadView();
        }

        private void ViewModel_OnCloseIconCommand(object sender, EventArgs e)
        {
            // sender is the view model, not this view.
            OnCloseTapped?.Invoke(sender, e);
        }

        /// <summary>
        /// Builds four rows with pinValue carried across them: the inner loop runs while pinValue
        /// &lt;= i*3, giving rows 1-3, 4-6, 7-9 and 10-12. The last row's buttons are then removed
        /// and replaced with cancel, 0 and OK.
        /// </summary>
        private void AddNumPadView()
        {
            var pinValue = 1;
            for (int i = 1; i <= 4; i++)
            {
                var flexLayout = new FlexLayout { StyleClass = new List<string> { "grid-row" }, JustifyContent = FlexJustify.SpaceEvenly };
                for (; pinValue <= i * 3; pinValue++)
                {
                    var entry = new Button
                    {
                        Text = pinValue.ToString(),
                        StyleClass = new List<string> { "grid-cell" },
                        Visual = new CustomVisual(),
                        Command = viewModel.PinKeyPressedCommand,
                        CommandParameter = pinValue.ToString(),
                    };
                    flexLayout.Children.Add(entry);
                }
                numPadContainerLayout.Children.Add(flexLayout);
            }

            // The last row holds the 10, 11 and 12 buttons, which are discarded here.
            var bottomLayout = numPadContainerLayout.Children.Last() as FlexLayout;
            bottomLayout.Children.Clear();

            // Loaded from an embedded SVG resource in this assembly. Tapping it only raises
            // OnCancelTapped and leaves the digit list untouched.
            var cancelIcon = new SvgImageView
            {
                ResourceId = "MobileComponents.platforms.common.incorrectIcon.svg",
                SvgAssembly = typeof(PinUnlockView).Assembly,
                SvgMode = Aspect.AspectFill,
                WidthRequest = 80,
                HeightRequest = 80
            };
            cancelIcon.Command = new Command(() =>
            {
                OnCancelTapped?.Invoke(this, new EventArgs());
            });

            bottomLayout.Children.Add(cancelIcon);

            // CommandParameter is the int 0, while the other keys pass strings. The view model
            // calls ToString on both, so they parse the same way.
            var entryElement = new Button
            {
                Text = 0.ToString(),
                StyleClass = new List<string> { "grid-cell" },
                Visual = new CustomVisual(),
                Command = viewModel.PinKeyPressedCommand,
                CommandParameter = 0
            };

            bottomLayout.Children.Add(entryElement);

            var okIcon = new SvgImageView
            {
                ResourceId = "MobileComponents.platforms.common.correctIcon.svg",
                SvgAssembly = typeof(PinUnlockView).Assembly,
                SvgMode = Aspect.Fill,
                WidthRequest = 80,
                HeightRequest = 80
            };
            okIcon.Command = new Command(() =>
            {
                // pinList is the view model's own list object, so a later HandleIncorrectPin clear
                // also empties what the handler received.
                OnOkTapped?.Invoke(this, new PinOkEventArgs() { pinList = viewModel.PinKeyList });
            });
            bottomLayout.Children.Add(okIcon);
        }

        /// <summary>
        /// Positions 1-4 select box1-box4, and any other value falls back to box1. For example,
        /// entering a third digit sends (3,false) and paints box3 with PinPlaceHolderFillColor,
        /// while clearing it sends (3,true) and restores PinUnSelectedPlaceHolderFillColor.
        /// </summary>
        void ChangePinPlaceholderColor(int position, bool isFilled)
        {
            BoxView box = box1;
            switch (position)
            {
                case 1:
                    box = box1;
                    break;
                case 2:
                    box = box2;
                    break;
                case 3:
                    box = box3;
                    break;
                case 4:
                    box = box4;
                    break;
            }
            if (isFilled)
            {
                box.BackgroundColor = ColorConstant.PinUnSelectedPlaceHolderFillColor;
            }
            else
            {
                box.BackgroundColor = ColorConstant.PinPlaceHolderFillColor;
            }
        }

        /// <summary>
        /// Gives all four boxes the same colour a single-digit clear would.
        /// </summary>
        void ClearAllPinPlaceholderColor()
        {
            box1.BackgroundColor = ColorConstant.PinUnSelectedPlaceHolderFillColor;
            box2.BackgroundColor = ColorConstant.PinUnSelectedPlaceHolderFillColor;
            box3.BackgroundColor = ColorConstant.PinUnSelectedPlaceHolderFillColor;
            box4.BackgroundColor = ColorConstant.PinUnSelectedPlaceHolderFillColor;
        }
    }

    /// <summary>
    /// Carries the entered digits in entry order, from zero to four items.
    /// </summary>
    public class PinOkEventArgs : EventArgs
    {
        public List<int> pinList { get; set; }
    }

}
