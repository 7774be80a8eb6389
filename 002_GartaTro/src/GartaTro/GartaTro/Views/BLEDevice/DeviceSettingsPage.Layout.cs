/*
 * Builds the device settings page's whole visual tree in code: a page with no header, holding
 * three cards for temperature unit, value transmission interval and auto-off interval, plus a
 * footer that offers only Back. Each card is a three-column grid. Its controls bind to paths of
 * the form "BindingContext.X" with the page itself as source, so they read from and command the
 * page's view model whatever their own context is. Radio buttons send unit choices through a bound
 * command, and two hidden pickers send interval choices through an EventToCommandBehavior on
 * SelectedIndexChanged. Styles, colours and fonts are looked up in Application.Current.Resources,
 * so those keys must exist before the page is constructed.
 */
using GartaTro.Behaviors;
using MobileComponents;
using GartaTro.Converters;
using GartaTro.Core;
using GartaTro.Locale;
using GartaTro.ViewModels;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views.BLEDevice
{
    public partial class DeviceSettingsPage : InstructionBasePage
    {
        // The named elements built by InitializeComponent below (the page has no XAML half);
        // the tap handlers are the ones in GartaTro/Views/BLEDevice/DeviceSettingsPage.xaml.cs.
        private DeviceSettingsPage CurrentPage;
        /// <summary>
        /// Fields assigned by the Create* builders during construction; they stay null until
        /// InitializeComponent has run.
        /// </summary>
        private FooterNavView footerNavView;
        private RadioButton CUnit;
        private RadioButton FUnit;
        private Picker AutoIntervalPicker;
        private Picker MeasureIntervalPicker;
        private Frame AutoOFFFrame;

        public DeviceSettingsPage()
        {
            // The entire layout is built here, so the named fields are usable only after this call
            // returns.
            InitializeComponent();
        }

        /// <summary>
        /// Creates one IntToHrsStringConverter and shares it between the auto-off label and its
        /// picker, so both format hours the same way. Inside the ContentView initializer, the
        /// right-hand Resources["BasePageLayoutTemplate"] reads the page's own Resources, not the
        /// new dictionary being assigned. That key must therefore be present on the page, or the
        /// indexer throws.
        /// </summary>
        private void InitializeComponent()
        {
            CurrentPage = this;

            var intToString = new IntToHrsStringConverter();
            var resources = new ResourceDictionary
            {
                { "IntToString", intToString }
            };

            SetValue(IsHeaderVisibleProperty, false);
            SetBinding(NavTitleTextProperty, new Binding("DeviceSettingPageHeader"));

            var settingsLayout = new StackLayout { Margin = new Thickness(12, 10, 12, 0) };
            settingsLayout.Children.Add(CreateUnitFrame());
            settingsLayout.Children.Add(CreateValueTransmissionFrame());
            settingsLayout.Children.Add(CreateAutoOffFrame(intToString));

            footerNavView = new FooterNavView
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                IsOnlyBack = true,
                VerticalOptions = LayoutOptions.EndAndExpand
            };

            var pageLayout = new StackLayout();
            pageLayout.Children.Add(settingsLayout);
            pageLayout.Children.Add(footerNavView);

            Content = new ContentView
            {
                Resources = resources,
                ControlTemplate = (ControlTemplate)Resources["BasePageLayoutTemplate"],
                Content = pageLayout
            };
        }

        /// <summary>
        /// Places the title in column 0, Celsius in column 1 and Fahrenheit in column 2. Each radio
        /// button is stored in its field before its label is built, because the label's trigger
        /// binds to that button's IsChecked.
        /// </summary>
        private Frame CreateUnitFrame()
        {
            var grid = CreateCardGrid();

            var title = CreateCellTitle("Unit_String");
            Grid.SetColumn(title, 0);
            grid.Children.Add(title);

            // "0" and "1" serve as both the command parameter and the value compared against
            // CurrentDeviceUnit.
            CUnit = CreateUnitRadioButton("0");
            var celsiusLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            Grid.SetColumn(celsiusLayout, 1);
            celsiusLayout.Children.Add(CUnit);
            celsiusLayout.Children.Add(CreateUnitLabel("Global_DegreeCelciusSign", CUnit));
            grid.Children.Add(celsiusLayout);

            FUnit = CreateUnitRadioButton("1");
            var fahrenheitLayout = new StackLayout { Orientation = StackOrientation.Horizontal, Spacing = 0 };
            Grid.SetColumn(fahrenheitLayout, 2);
            fahrenheitLayout.Children.Add(FUnit);
            fahrenheitLayout.Children.Add(CreateUnitLabel("Global_DegreeFarenheit", FUnit));
            grid.Children.Add(fahrenheitLayout);

            var frame = CreateCard();
            frame.Content = grid;
            return frame;
        }

        /// <summary>
        /// A tap anywhere on the card runs ValueTransmssionTapped. The visible label shows
        /// CurrentMeasureInterval followed by the translated "Sec_String" suffix.
        /// </summary>
        private Frame CreateValueTransmissionFrame()
        {
            var frame = CreateCard();
            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += ValueTransmssionTapped;
            frame.GestureRecognizers.Add(tapGesture);

            var grid = CreateCardGrid();

            var title = CreateCellTitle("Value_Transmission_String");
            Grid.SetColumn(title, 0);
            grid.Children.Add(title);

            var intervalSpan = new Span();
            intervalSpan.SetBinding(Span.TextProperty, new Binding("CurrentMeasureInterval"));
            var intervalLabel = new Label
            {
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center,
                FormattedText = new FormattedString
                {
                    Spans = { intervalSpan, new Span { Text = Translate("Sec_String") } }
                }
            };
            Grid.SetColumn(intervalLabel, 1);
            grid.Children.Add(intervalLabel);

            var arrow = CreateDownArrow();
            Grid.SetColumn(arrow, 2);
            grid.Children.Add(arrow);

            // The picker gets no column, so it sits hidden in column 0. Each item is shown through
            // "{0}sec"; for example, an item of 30 displays as "30sec".
            MeasureIntervalPicker = new Picker
            {
                IsVisible = false,
                ItemDisplayBinding = new Binding(".", stringFormat: "{0}sec")
            };
            // The list path is spelled MeasureInvervalList and must match the view model's
            // property exactly, or the picker stays empty.
            MeasureIntervalPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("BindingContext.MeasureInvervalList", source: this));
            MeasureIntervalPicker.SetBinding(Picker.SelectedItemProperty, new Binding("BindingContext.CurrentMeasureInterval", source: this));
            // When the selection changes, MeasureIntervalPickerChangedCommand receives the
            // picker's SelectedItem.
            MeasureIntervalPicker.Behaviors.Add(CreatePickerBehavior("BindingContext.MeasureIntervalPickerChangedCommand", MeasureIntervalPicker));
            grid.Children.Add(MeasureIntervalPicker);

            frame.Content = grid;
            return frame;
        }

        /// <summary>
        /// Mirrors the value transmission card, but both the label and the picker items go through
        /// the shared hours converter. The frame is also kept in AutoOFFFrame and runs
        /// AutoOFFIntervalTapped on tap.
        /// </summary>
        private Frame CreateAutoOffFrame(IValueConverter intToString)
        {
            AutoOFFFrame = CreateCard();
            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += AutoOFFIntervalTapped;
            AutoOFFFrame.GestureRecognizers.Add(tapGesture);

            var grid = CreateCardGrid();

            var title = CreateCellTitle("AutoOFF_Interval_String");
            Grid.SetColumn(title, 0);
            grid.Children.Add(title);

            var intervalLabel = new Label
            {
                FontSize = 16,
                HorizontalOptions = LayoutOptions.Center
            };
            Grid.SetColumn(intervalLabel, 1);
            intervalLabel.SetBinding(Label.TextProperty, new Binding("CurrentAutoOffInterval", converter: intToString));
            grid.Children.Add(intervalLabel);

            var arrow = CreateDownArrow();
            Grid.SetColumn(arrow, 2);
            grid.Children.Add(arrow);

            AutoIntervalPicker = new Picker
            {
                IsVisible = false,
                ItemDisplayBinding = new Binding(".", converter: intToString)
            };
            AutoIntervalPicker.SetBinding(Picker.ItemsSourceProperty, new Binding("BindingContext.AutoOFFIntervalList", source: this));
            // The selected item is bound to the same CurrentAutoOffInterval that the label shows.
            AutoIntervalPicker.SetBinding(Picker.SelectedItemProperty, new Binding("BindingContext.CurrentAutoOffInterval", source: this));
            AutoIntervalPicker.Behaviors.Add(CreatePickerBehavior("BindingContext.AutoOffIntervalPickerChangedCommand", AutoIntervalPicker));
            grid.Children.Add(AutoIntervalPicker);

            AutoOFFFrame.Content = grid;
            return AutoOFFFrame;
        }

        /// <summary>
        /// The 4-unit bottom margin spaces consecutive cards; the rest of the look comes from the
        /// "ListCellCard" style.
        /// </summary>
        private static Frame CreateCard()
        {
            return new Frame
            {
                Margin = new Thickness(0, 0, 0, 4),
                Padding = new Thickness(10, 13, 10, 13),
                Style = FindResource<Style>("ListCellCard")
            };
        }

        /// <summary>
        /// The star column takes whatever width the two fixed 70-unit columns leave. For example, a
        /// 300-unit-wide grid gives the title column 160.
        /// </summary>
        private static Grid CreateCardGrid()
        {
            var grid = new Grid();
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(100, GridUnitType.Star) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });
            grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(70) });
            return grid;
        }

        /// <summary>
        /// The text is resolved once through Translate at build time, not bound.
        /// </summary>
        private static Label CreateCellTitle(string textKey)
        {
            return new Label
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                HorizontalTextAlignment = TextAlignment.Start,
                Style = FindResource<Style>("CellTitle"),
                Text = Translate(textKey),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
        }

        /// <summary>
        /// Clicking runs UnitCheckChangedCommand with the unit string as its parameter. The
        /// DataTrigger checks this button while CurrentDeviceUnit equals that unit, so a change in
        /// the view model also updates the display. The shared group name "Unit" keeps only one of
        /// the two buttons checked.
        /// </summary>
        private RadioButton CreateUnitRadioButton(string unit)
        {
            var radioButton = new RadioButton();
            radioButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.UnitCheckChangedCommand", source: this));
            radioButton.SetValue(Button.CommandParameterProperty, unit);
            radioButton.SetValue(RadioButton.GroupNameProperty, "Unit");

            var checkedTrigger = new DataTrigger(typeof(RadioButton))
            {
                Binding = new Binding("BindingContext.CurrentDeviceUnit", source: this),
                Value = unit
            };
            checkedTrigger.Setters.Add(new Setter { Property = RadioButton.IsCheckedProperty, Value = true });
            radioButton.Triggers.Add(checkedTrigger);
            return radioButton;
        }

        /// <summary>
        /// The label switches to the "primaryBlack" colour while its paired radio button is
        /// checked. Otherwise it keeps the colour it gets without the trigger.
        /// </summary>
        private static Label CreateUnitLabel(string textKey, RadioButton radioButton)
        {
            var label = new Label
            {
                FontFamily = FindResource<OnPlatform<string>>("SemiBoldFont"),
                FontSize = 22,
                Text = Translate(textKey),
                VerticalTextAlignment = TextAlignment.Center
            };

            var selectedTrigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding("IsChecked", source: radioButton),
                Value = "True"
            };
            selectedTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = FindResource<object>("primaryBlack") });
            label.Triggers.Add(selectedTrigger);
            return label;
        }

        /// <summary>
        /// A 30-by-30 down-arrow icon tinted with "disabledText", placed at the end of its cell.
        /// </summary>
        private static SvgImageView CreateDownArrow()
        {
            var arrow = new SvgImageView
            {
                HeightRequest = 30,
                HorizontalOptions = LayoutOptions.End,
                ImageColor = FindResource<Color>("disabledText"),
                VerticalOptions = LayoutOptions.Center,
                WidthRequest = 30
            };
            arrow.SetValue(SvgImageView.ResourceIdProperty, SvgConstants.DownArrow);
            arrow.SetValue(SvgImageView.SvgAssemblyProperty, SvgConstants.SvgAssembly);
            return arrow;
        }

        /// <summary>
        /// The command path resolves against the page's BindingContext. The parameter is bound to
        /// the picker's SelectedItem, so the command receives the item selected when
        /// SelectedIndexChanged fires.
        /// </summary>
        private EventToCommandBehavior CreatePickerBehavior(string commandPath, Picker picker)
        {
            var behavior = new EventToCommandBehavior();
            behavior.SetBinding(EventToCommandBehavior.CommandProperty, new Binding(commandPath, source: this));
            behavior.SetBinding(EventToCommandBehavior.CommandParameterProperty, new Binding("SelectedItem", source: picker));
            behavior.SetValue(EventToCommandBehavior.EventNameProperty, "SelectedIndexChanged");
            return behavior;
        }

        /// <summary>
        /// Reads only the application-level dictionary. A missing key makes the indexer throw, and
        /// a value of another type makes the cast throw.
        /// </summary>
        private static T FindResource<T>(string key)
        {
            return (T)Application.Current.Resources[key];
        }

        private static string Translate(string key)
        {
            // Runs TranslateExtension directly with no service provider and casts the result to
            // string; it is used for all fixed texts on this page.
            return (string)((IMarkupExtension)new TranslateExtension { Text = key }).ProvideValue(null);
        }
    }
}
