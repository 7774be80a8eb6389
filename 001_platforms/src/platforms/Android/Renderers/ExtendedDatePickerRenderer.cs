/*
 * Registers the Android renderer for ExtendedDatePicker. Both overrides only call the base
 * DatePickerRenderer, so the picker draws like a stock DatePicker, and HasBorder and CornerRadius
 * get no Android-specific handling in this class.
 */
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using MobileComponents.platforms.common;
using System.ComponentModel;
using MobileComponents.platforms.android;
using Android.Content;

[assembly: ExportRenderer(typeof(ExtendedDatePicker), typeof(ExtendedDatePickerRenderer))]
namespace MobileComponents.platforms.android
{
    public class ExtendedDatePickerRenderer : DatePickerRenderer
    {
        public ExtendedDatePickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DatePicker> e)
        {
            base.OnElementChanged(e);
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }
    }
}
