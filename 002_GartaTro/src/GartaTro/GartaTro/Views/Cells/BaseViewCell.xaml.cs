/*
 * Base list cell that exposes three bindable properties. Changes to the style and
 * selected-text-color properties are routed through static callbacks to virtual hooks, which
 * derived cells override to restyle their own views. IsCellSelected has no change callback, so it
 * only stores its value.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GartaTro.Views.Cells
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BaseViewCell : ViewCell
    {
        public static readonly BindableProperty IsCellSelectedProperty = BindableProperty.Create(
            "IsCellSelected", typeof(bool), typeof(BaseViewCell), default(bool));

        public static readonly BindableProperty CellStyleProperty = BindableProperty.Create(
            "CellStyleProperty", typeof(Style), typeof(BaseViewCell), null, BindingMode.TwoWay, null, CellStyleChanged);

        public static readonly BindableProperty SelectedTextColorProperty = BindableProperty.Create(
            "SelectedTextColor", typeof(Color), typeof(BaseViewCell), default(Color), BindingMode.TwoWay, null, SelectedTextColorPropertyChanged);
		
        public BaseViewCell()
        {
            InitializeComponent();
        }

		public bool IsCellSelected
		{
			get { return (bool)GetValue(IsCellSelectedProperty); }
			set { SetValue(IsCellSelectedProperty, value); }
		}

		public Style CellStyle
		{
			get { return (Style)GetValue(CellStyleProperty); }
			set { SetValue(CellStyleProperty, value); }
		}

		public Color SelectedTextColor
		{
			get { return (Color)GetValue(SelectedTextColorProperty); }
			set { SetValue(SelectedTextColorProperty, value); }
		}

        /// <summary>
        /// newValue is cast to Color, and the null-conditional call skips the update when the
        /// bindable is not a BaseViewCell.
        /// </summary>
        static void SelectedTextColorPropertyChanged(BindableObject bindable, object oldValue, object newValue) =>
            (bindable as BaseViewCell)?.UpdateSelectedCellTextColor((Color)newValue);

		static void CellStyleChanged(BindableObject bindable, object oldValue, object newValue) =>
			(bindable as BaseViewCell).UpdateCellStyle((Style)newValue);

        /// <summary>
        /// Empty here; an override receives the new color each time SelectedTextColor changes.
        /// </summary>
        public virtual void UpdateSelectedCellTextColor(Color color)
        {
		}

		/// <summary>
		/// Empty here; an override receives the new style, which can be null because the property
		/// defaults to null.
		/// </summary>
		public virtual void UpdateCellStyle(Style style)
        {
		}
    }
}
