/*
 * A list cell that mirrors its bindable TitleText into titleLabel and applies the style and
 * selected text color that the base cell passes in to its own container and label.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ImageTextCell : BaseViewCell
    {
        public static readonly BindableProperty TitleTextProperty = BindableProperty.Create("TitleText", typeof(string), typeof(ImageTextCell), string.Empty,BindingMode.TwoWay,null,TitleTextChange);

        public ImageTextCell()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs after each change of TitleText, so the label always shows the bound value; a null
        /// value clears the label text.
        /// </summary>
        static void TitleTextChange(BindableObject bindable, object oldValue, object newValue)
        {
            ((ImageTextCell)bindable).titleLabel.Text = newValue?.ToString();
        }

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

        public override void UpdateSelectedCellTextColor(Color color)
        {
            // The base handler runs first; the label color is then set here as well.
            base.UpdateSelectedCellTextColor(color);
            titleLabel.TextColor = color;
        }
    }

}
