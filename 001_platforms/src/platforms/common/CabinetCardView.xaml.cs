/*
 * Renders a tappable card for a refrigeration cabinet. It exposes bindable text fields, a
 * formatted temperature label coloured by refrigeration state, an SVG icon and a notification
 * indicator with its own bell command. The property-changed callbacks push values straight into
 * named XAML children (svgImage, tempratureLabel, boxViewIndicator, bellIconLayout), so those
 * children must exist before the callbacks run. Changing TempratureText re-runs the state
 * colouring, so new spans pick up the current state's colour. Each tap handler plays a scale
 * animation before executing its command, and does neither when the command's CanExecute returns
 * false.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using MobileComponents.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace MobileComponents
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CabinetCardView : ContentView
	{
		public CabinetCardView()
		{
			// Creates the named child elements that the static change callbacks below reach into.
			InitializeComponent();
		}

		//Cabinet Name
		public static readonly BindableProperty CabinetNameProperty = BindableProperty.Create(nameof(CabinetName), typeof(string), typeof(CabinetCardView), propertyChanged: null, defaultValue: string.Empty);
		public string CabinetName
		{
			get => (String)GetValue(CabinetNameProperty);
			set => SetValue(CabinetNameProperty, value);
		}

		//Cabinet Location
		public static readonly BindableProperty CabinetLocationProperty = BindableProperty.Create(nameof(CabinetLocation), typeof(string), typeof(CabinetCardView), propertyChanged: null, defaultValue: string.Empty);
		public string CabinetLocation
		{
			get => (String)GetValue(CabinetLocationProperty);
			set => SetValue(CabinetLocationProperty, value);
		}

		//City
		public static readonly BindableProperty CityProperty = BindableProperty.Create(nameof(City), typeof(string), typeof(CabinetCardView), propertyChanged: null, defaultValue: string.Empty);
		public string City
		{
			get => (String)GetValue(CityProperty);
			set => SetValue(CityProperty, value);
		}

		//Air Temp
		public static readonly BindableProperty AirTempProperty = BindableProperty.Create(nameof(AirTemp), typeof(string), typeof(CabinetCardView), propertyChanged: null, defaultValue: string.Empty);
		public string AirTemp
		{
			get => (String)GetValue(AirTempProperty);
			set => SetValue(AirTempProperty, value);
		}

		//TempratureText
		public static readonly BindableProperty TempratureTextProperty = BindableProperty.Create("TempratureText", typeof(FormattedString), typeof(CabinetCardView), null, propertyChanged: TempratureTextPropertyChanged);
		public FormattedString TempratureText
		{
			get => (FormattedString)GetValue(TempratureTextProperty);
			set => SetValue(TempratureTextProperty, value);
		}

		/// <summary>
		/// Re-applies the colour for the current State rather than for any value carried by the
		/// change. For example, with State at Alarm, assigning a new TempratureText turns every
		/// span in tempratureLabel's FormattedText red.
		/// </summary>
		private static void TempratureTextPropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			StatePropertyChanged(bindable, null, ((CabinetCardView)bindable).State);
		}

		public ICommand Command
		{
			get => (ICommand)GetValue(CommandProperty);
			set => SetValue(CommandProperty, value);
		}

		public object CommandParameter
		{
			get => GetValue(CommandParameterProperty);
			set => SetValue(CommandParameterProperty, value);
		}
		public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CabinetCardView), default(ICommand));
		public static readonly BindableProperty CommandParameterProperty = BindableProperty.Create(nameof(CommandParameter), typeof(object), typeof(CabinetCardView));
		public static readonly BindableProperty SvgAssemblyProperty = BindableProperty.Create(nameof(SvgAssembly), typeof(Assembly), typeof(CabinetCardView), null, propertyChanged: IconAssemblyChanged);
		public Assembly SvgAssembly
		{
			get => (Assembly)GetValue(SvgAssemblyProperty);
			set => SetValue(SvgAssemblyProperty, value);
		}

		public static readonly BindableProperty Base64StringProperty =
			BindableProperty.Create(nameof(Base64String), typeof(string), typeof(CabinetCardView), null,
				propertyChanged: Base64StringUpdated);
		public static readonly BindableProperty ResourceIdProperty = BindableProperty.Create(nameof(ResourceId), typeof(string), typeof(CabinetCardView), null, propertyChanged: IconPathUpdated);
		public string ResourceId
		{
			get => (string)GetValue(ResourceIdProperty);
			set => SetValue(ResourceIdProperty, value);
		}
		public string Base64String
		{
			get => (string)GetValue(Base64StringProperty);
			set => SetValue(Base64StringProperty, value);
		}
		/// <summary>
		/// Hands the new string (or null) to svgImage; a non-CabinetCardView bindable makes this a
		/// no-op.
		/// </summary>
		static void Base64StringUpdated(BindableObject bindable, object oldValue, object newValue)
		{
			(bindable as CabinetCardView)?.svgImage.UpdateBase64String(newValue?.ToString());
		}
		/// <summary>
		/// Forwards the new resource id to svgImage in the same way as Base64StringUpdated.
		/// </summary>
		private static void IconPathUpdated(BindableObject bindable, object oldValue, object newValue)
		{
			(bindable as CabinetCardView)?.svgImage.UpdateResource(newValue?.ToString());
		}
		/// <summary>
		/// A value that is not an Assembly reaches svgImage as null through the as-cast.
		/// </summary>
		private static void IconAssemblyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			(bindable as CabinetCardView)?.svgImage.UpdateAssembly(newValue as Assembly);
		}
		async void OnButtonTapped(object sender, EventArgs args)
		{
			// Without an explicit CommandParameter, the tap's EventArgs become the parameter.
			var resolvedParameter = CommandParameter ?? args;
			// A null Command makes this test true through the ?? fallback, so the animation still
			// plays and only the Execute call is skipped.
			if (Command?.CanExecute(resolvedParameter) ?? true)
			{
				// Execute waits until the scale animation on the whole card has finished.
				await this.ApplyScaleEffect();
				Command?.Execute(resolvedParameter);
			}
		}

		public RefrigerationState State
		{
			get => (RefrigerationState)GetValue(StateProperty);
			set => SetValue(StateProperty, value);
		}

		public static readonly BindableProperty StateProperty =
			BindableProperty.Create(nameof(State), typeof(RefrigerationState), typeof(CabinetCardView),
				propertyChanged: StatePropertyChanged);
		/// <summary>
		/// Maps the state to a span colour: Normal is green, Alarm red, Warning orange and any
		/// other value black. Only spans already present in the label's FormattedText are
		/// recoloured. A missing control, label, FormattedText or span list turns the call into a
		/// no-op. Spans added later keep their own colour until State or TempratureText changes
		/// again.
		/// </summary>
		private static void StatePropertyChanged(BindableObject bindable, object oldValue, object newValue)
		{
			var control = bindable as CabinetCardView;
			switch ((RefrigerationState)newValue)
			{
				case RefrigerationState.Normal:
					control?.tempratureLabel?.FormattedText?.Spans?.ForEach(x => x.TextColor = Color.Green);
					break;
				case RefrigerationState.Alarm:
					control?.tempratureLabel?.FormattedText?.Spans?.ForEach(x => x.TextColor = Color.Red);
					break;
				case RefrigerationState.Warning:
					control?.tempratureLabel?.FormattedText?.Spans?.ForEach(x => x.TextColor = Color.Orange);
					break;
				default:
					control?.tempratureLabel?.FormattedText?.Spans?.ForEach(x => x.TextColor = Color.Black);
					break;
			}
		}

		public double ViewHeight
		{
			get => (double)GetValue(ViewHeightProperty);
			set => SetValue(ViewHeightProperty, value);
		}
		public static readonly BindableProperty ViewHeightProperty =
			BindableProperty.Create(nameof(ViewHeight), typeof(double), typeof(CabinetCardView), null);


		public bool IsNotificationAvailable
        {
			get => (bool)GetValue(IsNotificationAvailableProperty);
			set => SetValue(IsNotificationAvailableProperty, value);
        }
		public static readonly BindableProperty IsNotificationAvailableProperty =
			BindableProperty.Create(nameof(IsNotificationAvailable), typeof(bool), typeof(CabinetCardView),
                defaultValueCreator: NotificationAvailableDefaultValCreator,
                propertyChanged: IsNotificationAvailablePropertyChanged
                );

        /// <summary>
        /// The indicator's visibility follows the flag directly: true shows it and false hides it.
        /// </summary>
        private static void IsNotificationAvailablePropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as CabinetCardView).boxViewIndicator.IsVisible = (bool)newValue;
		}

        /// <summary>
        /// Hides the indicator as a side effect when the default is produced and reports false, so
        /// the indicator stays hidden until IsNotificationAvailable is set to true.
        /// </summary>
        private static object NotificationAvailableDefaultValCreator(BindableObject bindable)
        {
			(bindable as CabinetCardView).boxViewIndicator.IsVisible = false;
			
			return false;
		}

		public ICommand BellCommand
		{
			get => (ICommand)GetValue(BellCommandProperty);
			set => SetValue(BellCommandProperty, value);
		}
		public static readonly BindableProperty BellCommandProperty =
			BindableProperty.Create("BellCommand", typeof(ICommand), typeof(CabinetCardView));
		public object BellCommandParameter
		{
			get => GetValue(BellCommandParameterProperty);
			set => SetValue(BellCommandParameterProperty, value);
		}
		public static readonly BindableProperty BellCommandParameterProperty =
			BindableProperty.Create("BellCommandParameter", typeof(object), typeof(CabinetCardView));

		/// <summary>
		/// Mirrors OnButtonTapped but uses the bell command pair and animates only bellIconLayout.
		/// With no BellCommandParameter, the EventArgs are passed, and a null BellCommand still
		/// plays the animation.
		/// </summary>
		async void BellIcon_Tapped(object sender, EventArgs e)
		{
			var resolvedParameter = BellCommandParameter ?? e;
			if (BellCommand?.CanExecute(resolvedParameter) ?? true)
			{
				await this.bellIconLayout.ApplyScaleEffect();
				BellCommand?.Execute(resolvedParameter);
			}
		}
	}
}
