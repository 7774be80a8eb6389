/*
 * Maps each of the four traceability statuses to its SVG icon constant and gives an empty string
 * for anything else, while ConvertBack passes its input through.
 */
using System;
using System.Globalization;
using GartaTro.Enums;
using Xamarin.Forms;

namespace GartaTro.Converters
{
    /// <summary>
    /// Picks the icon resource of a traceability status.
    /// </summary>
    public class TraceabilityStatusToTypeImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The cases match on the boxed value, so only a TraceabilityStatus value hits one; a
            // plain int with the same number, or null, falls to default.
            switch (value)
            {
                case TraceabilityStatus.Opening:
                    return SvgConstants.OpeningIcon;
                case TraceabilityStatus.Freezing:
                    return SvgConstants.FreezingIcon;
                case TraceabilityStatus.Defrosting:
                    return SvgConstants.DefrostingIcon;
                case TraceabilityStatus.Closing:
                    return SvgConstants.ClosingIcon;
                default:
                    return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
