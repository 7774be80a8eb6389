/*
 * Extends the Forms DatePicker with two one-way bindable styling properties for renderers to read:
 * a border flag that defaults to true and a corner radius that defaults to 0. Neither has a change
 * callback.
 */
using Xamarin.Forms;

namespace MobileComponents.platforms.common
{
    public class ExtendedDatePicker : DatePicker
    {
        public static readonly BindableProperty HasBorderProperty =
            BindableProperty.Create(
                nameof(HasBorder),
                typeof(bool),
                typeof(ExtendedDatePicker),
                true,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: null);

        /// <summary>
        /// The default must be the double literal 0d, because the default value has to match the
        /// declared double type.
        /// </summary>
        public static readonly BindableProperty CornerRadiusProperty =
            BindableProperty.Create(
                nameof(CornerRadius),
                typeof(double),
                typeof(ExtendedDatePicker),
                0d,
                defaultBindingMode: BindingMode.OneWay,
                propertyChanged: null);

        public bool HasBorder
        {
            get => (bool)GetValue(HasBorderProperty);
            set => SetValue(HasBorderProperty, value);
        }

        public double CornerRadius
        {
            get => (double)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }
    }
}
