/*
 * A list cell with a title and two tappable yes/no icons whose answer is the two-way bindable
 * SelectedOption, where null means neither is chosen. Whenever SelectedOption changes, whether
 * from a binding or a tap, SelectionChanged syncs the two private flags and their icons and raises
 * SelectionChangedEvent.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class YesNoCell : ViewCell
    {
        bool isCorrect;
        bool isIncorrect;

        /// <summary>
        /// TwoWay binding lets answers picked by tapping flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty SelectedOptionProperty = BindableProperty.Create(propertyName: "SelectedOption", returnType: typeof(bool?), declaringType: typeof(YesNoCell), defaultValue: null, defaultBindingMode: BindingMode.TwoWay, propertyChanged: SelectionChanged);
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(propertyName: "TitleText", returnType: typeof(String), declaringType: typeof(YesNoCell), defaultValue: String.Empty, defaultBindingMode: BindingMode.TwoWay, propertyChanged: TitleTextChange);

        public event EventHandler SelectionChangedEvent;

        /// <summary>
        /// Each flag setter swaps its icon between the enabled and disabled image as it stores the
        /// value.
        /// </summary>
        bool IsCorrect
        {
            set { correctIcon.ResourceId = value ? SvgConstants.CorrectIcon : SvgConstants.CorrectDisableIcon; isCorrect = value; }
            get { return isCorrect; }
        }

        bool IsIncorrect
        {
            set { incorrectIcon.ResourceId = value ? SvgConstants.IncorrectIcon : SvgConstants.IncorrectDisableIcon; isIncorrect = value; }
            get { return isIncorrect; }
        }

        public bool? SelectedOption
        {
            set => SetValue(SelectedOptionProperty, value);
            get => (bool?)GetValue(SelectedOptionProperty);
        }

        public String TitleText
        {
            set => SetValue(TitleTextProperty, value);
            get => GetValue(TitleTextProperty).ToString();
        }

        static void TitleTextChange(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as YesNoCell).titleLabel.Text = newValue?.ToString();
        }

        static void SelectionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var cell = (YesNoCell)bindable;
            // New value null clears both flags, true sets only IsCorrect, and false sets only
            // IsIncorrect.
            cell.IsCorrect = (bool?)newValue == true;
            cell.IsIncorrect = (bool?)newValue == false;
            (bindable as YesNoCell)?.SelectionChangedEvent?.Invoke(bindable, EventArgs.Empty);
        }

        public YesNoCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Tapping yes while yes is already chosen flips to no rather than clearing: IsCorrect
        /// becomes false, IsIncorrect becomes true and SelectedOption becomes false.
        /// </summary>
        void CorrectIcon_Tapped(object sender, EventArgs e)
        {
            IsCorrect = !IsCorrect;
            IsIncorrect = !IsCorrect;
            SelectedOption = IsCorrect;
        }

        /// <summary>
        /// Tapping no from the unanswered state gives IsIncorrect true, IsCorrect false and
        /// SelectedOption false. A second tap switches to yes.
        /// </summary>
        void IncorrectIcon_Tapped(object sender, EventArgs e)
        {
            IsIncorrect = !IsIncorrect;
            IsCorrect = !IsIncorrect;
            SelectedOption = IsCorrect;
        }
    }
}
