/*
 * A Xamarin.Forms card control that shows a title label, a raster image and an SVG image. Its
 * bindable properties use change callbacks to push their values into the XAML children `title`,
 * `image` and `svgImage`. On a tap it plays a scale animation, raises `Tapped` and runs `Command`,
 * posting a MessagingCenter log message at each step. FontSize and FontFamily have no callbacks of
 * their own and are copied to the label only when TitleText changes, so set them before TitleText.
 */
using MobileComponents.Extensions;
using MobileComponents.SharedConstants;
using System;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace MobileComponents
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CardView : ContentView
    {
        /// <summary>
        /// Time of the last accepted tap. It starts as DateTime.MinValue, so the first tap always
        /// passes the 200 ms check.
        /// </summary>
        DateTime firstTap;
        public CardView()
        {
            InitializeComponent();
            // The SVG child stays hidden until a ResourceId or Base64String change makes it
            // visible.
            svgImage.IsVisible = false;
        }
        /// <summary>
        /// Any change writes the text into the `title` label and also applies the current FontSize
        /// and FontFamily to it.
        /// </summary>
        public static BindableProperty TitleTextProperty = BindableProperty.Create(
                propertyName: "TitleText",
                returnType: typeof(string),
                declaringType: typeof(CardView),
                defaultValue: string.Empty,
                defaultBindingMode: BindingMode.TwoWay,
                propertyChanged: TitleTextPropertyChanged
                );

        public string TitleText
        {
            get => GetValue(TitleTextProperty)?.ToString();
            set => SetValue(TitleTextProperty, value);
        }

        public static BindableProperty ImageProperty = BindableProperty.Create(
         propertyName: "Image",
         returnType: typeof(string),
         declaringType: typeof(CardView),
         defaultValue: string.Empty,
         defaultBindingMode: BindingMode.TwoWay,
         propertyChanged: ImageSourcePropertyChanged
         );

        public string Image
        {
            get => GetValue(ImageProperty)?.ToString();
            set => SetValue(ImageProperty, value);
        }
        public static readonly BindableProperty CommandProperty =
            BindableProperty.Create(
                "Command",
                typeof(ICommand),
                typeof(CardView),
                null,
                BindingMode.OneWay);
        /// <summary>
        /// A new assembly is forwarded to `svgImage.UpdateAssembly`, if the child exists.
        /// </summary>
        public static readonly BindableProperty SvgAssemblyProperty =
            BindableProperty.Create(
                "SvgAssembly",
                typeof(System.Reflection.Assembly),
                typeof(CardView),
                null,
                BindingMode.OneWay,
                propertyChanged: IconAssemblyChanged
            );
        private static void IconAssemblyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as CardView).svgImage?.UpdateAssembly(newValue as System.Reflection.Assembly);
        }
        public static BindableProperty FontFamilyProperty = BindableProperty.Create(
         propertyName: "FontFamily",
         returnType: typeof(string),
         declaringType: typeof(CardView),
         defaultValue: string.Empty
        );

        public string FontFamily
        {
            get => (string)GetValue(FontFamilyProperty);
            set => SetValue(FontFamilyProperty, value);
        }
        /// <summary>
        /// The default is 16.0. The value is read only inside TitleTextPropertyChanged, not when
        /// FontSize itself changes.
        /// </summary>
        public static BindableProperty FontSizeProperty = BindableProperty.Create(
         propertyName: "FontSize",
         returnType: typeof(double),
         declaringType: typeof(CardView),
         defaultValue: 16.0
        );

        public double FontSize
        {
            get => (double)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }
        public static readonly BindableProperty ResourceIdProperty =
            BindableProperty.Create(
                "ResourceId",
                typeof(string),
                typeof(CardView),
                null,
                BindingMode.OneWay,
                propertyChanged: IconPathUpdated
               );

        public string ResourceId
        {
            get => (string)GetValue(ResourceIdProperty);
            set => SetValue(ResourceIdProperty, value);
        }
        public static readonly BindableProperty Base64StringProperty =
         BindableProperty.Create(
             "Base64String",
             typeof(string),
             typeof(CardView),
             null,
             BindingMode.OneWay,
             propertyChanged: Base64StringUpdated
            );

        public string Base64String
        {
            get => (string)GetValue(Base64StringProperty);
            set => SetValue(Base64StringProperty, value);
        }
        private static void Base64StringUpdated(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (bindable as CardView);
            // Shows the SVG child but leaves `image` visible, so both can appear at once. A null
            // value is passed on as null.
            control.svgImage.IsVisible = true;
            control.svgImage.UpdateBase64String(newValue != null ? newValue.ToString() : null);
        }
        private static void IconPathUpdated(BindableObject bindable, object oldValue, object newValue)
        {
            var control = (bindable as CardView);
            // The raster image is hidden and the SVG shown even when the new ResourceId is null.
            control.image.IsVisible = false;
            control.svgImage.IsVisible = true;
            control.svgImage?.UpdateResource(newValue != null ? newValue.ToString() : null);
        }
        public System.Reflection.Assembly SvgAssembly
        {
            get => (System.Reflection.Assembly)GetValue(SvgAssemblyProperty);
            set => SetValue(SvgAssemblyProperty, value);
        }
        private static void TitleTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var currentView = (CardView)bindable;

            currentView.title.Text = newValue?.ToString();
            currentView.title.FontSize = currentView.FontSize;
            // A blank or whitespace family is skipped, so the label keeps whatever family it
            // already had.
            if (!(string.IsNullOrWhiteSpace(currentView.FontFamily)))
            {
                currentView.title.FontFamily = currentView.FontFamily;
            }
        }

        private static void ImageSourcePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var currentView = (CardView)bindable;
            // The string is treated as a file path for ImageSource.FromFile, and null clears the
            // source.
            currentView.image.Source = newValue == null ? null : ImageSource.FromFile(newValue.ToString());
        }

        /// <summary>
        ///     Event handler for when this view is tapped.
        /// </summary>
        public event EventHandler<EventArgs> Tapped;

        public ICommand Command
        {
            get => (ICommand)GetValue(CommandProperty);
            set => SetValue(CommandProperty, value);
        }

        public static readonly BindableProperty CommandParameterProperty =
            BindableProperty.Create(
                "CommandParameter",
                typeof(object),
                typeof(CardView),
                null,
                BindingMode.OneWay);

        public object CommandParameter
        {
            get => GetValue(CommandParameterProperty);
            set => SetValue(CommandParameterProperty, value);
        }
        /// <summary>
        /// This is an async void handler, so every failure is caught below rather than left to
        /// reach the caller.
        /// </summary>
        protected async void OnButtonTapped(object sender, EventArgs args)
        {
            try
            {
                MessagingCenter.Send<string, object>(MessageCenterConstants.CardViewClickedEvent, MessageCenterConstants.MessageCenterLogEventsCommonKey, null);
                // Drops taps that arrive within 200 ms of the last accepted one, and the elapsed
                // time is rounded to whole milliseconds first. Example: accepted at t, a tap at
                // t+150 gives 150, which is not above 200, so it is ignored and firstTap stays at
                // t. A tap at t+200.4 rounds to 200 and is also ignored, while one at t+250 is
                // accepted.
                if (Math.Round((DateTime.Now - firstTap).TotalMilliseconds, MidpointRounding.AwayFromZero) > 200)
                {
                    // Set before the awaited animation, so taps during the animation fall inside
                    // the window and are dropped.
                    firstTap = DateTime.Now;
                    // CommandParameter wins; the event args are used only when it is null.
                    var resolvedParameter = CommandParameter ?? args;
                    MessagingCenter.Send<string, object>(MessageCenterConstants.ApplyingScaleEffectEvent, MessageCenterConstants.MessageCenterLogEventsCommonKey, null);
                    await MobileComponents.Extensions.AnimationExtensions.ApplyScaleEffect(this);
                    // Tapped fires after the animation finishes and before the command, whether or
                    // not a command is bound.
                    MessagingCenter.Send<string, object>(MessageCenterConstants.TappedEventInvokedEvent, MessageCenterConstants.MessageCenterLogEventsCommonKey, Tapped);
                    Tapped?.Invoke(this, args);
                    // Runs only when a command is bound and CanExecute returns true for the
                    // resolved parameter.
                    if (Command?.CanExecute(resolvedParameter) == true)
                    {
                        MessagingCenter.Send<string, object>(MessageCenterConstants.CommandExecuteInvokedEvent, MessageCenterConstants.MessageCenterLogEventsCommonKey, Command);
                        Command?.Execute(resolvedParameter);
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the stack trace is sent, not the exception message, and it goes both to
                // MessagingCenter and to the console.
                MessagingCenter.Send<string, object>(MessageCenterConstants.ExceptionOccuredEvent, MessageCenterConstants.MessageCenterLogEventsCommonKey, ex.StackTrace);
                Console.WriteLine(ex.StackTrace);
            }
        }
    }
}
