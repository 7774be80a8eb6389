/*
 * A list cell that shows a single title label. Setting the bindable TitleText pushes each new
 * value into the label through a change callback. The base cell's style and selected-color hooks
 * are extended so they also restyle this cell's container and label.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

    public partial class TextViewCell : BaseViewCell
    {
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create(nameof(TitleText), typeof(string), typeof(TextViewCell), null, BindingMode.OneWay, null,
                                                                                            TitleTextChange, null, null, null);

        public TextViewCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A null value clears the label to an empty string rather than leaving its old text.
        /// </summary>
        static void TitleTextChange(BindableObject bindable, object oldValue, object newValue) =>
            (bindable as TextViewCell).titleLabel.Text = newValue?.ToString() ?? "";

        public string TitleText
        {
            get { return GetValue(TitleTextProperty)?.ToString(); }
            set { SetValue(TitleTextProperty, value); }
        }

        public override void UpdateCellStyle(Style style)
        {
            base.UpdateCellStyle(style);

            cellContainer.Style = style;
        }

        /// <summary>
        /// The base handling runs first, then the title label takes the selected color.
        /// </summary>
        public override void UpdateSelectedCellTextColor(Color color)
        {
            base.UpdateSelectedCellTextColor(color);

            titleLabel.TextColor = color;
        }
    }
}
