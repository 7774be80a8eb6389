using System;
using Xamarin.Essentials;

namespace GartaTro.Extensions
{
    /// <summary>
    /// This class contains the methods to convert temperature values between farenheit and celcius.
    /// </summary>
    public static class MathsExtension
    {
        /// <summary>
        /// Convert the farenheit to celcius.
        /// </summary>
        /// <param name="input">input value to be converted</param>
        /// <param name="decimalplace">decimal points till to be rounded.</param>
        /// <returns></returns>
        public static double FahrenheitToCelsius(double input, int decimalplace)
        {
            // decimalplace must be 0 to 15, or Math.Round throws. Midpoints round to even, so 2.5
            // at 0 places gives 2. For example, 100 at 2 places gives 37.78.
            return Math.Round(UnitConverters.FahrenheitToCelsius(input), decimalplace);
        }

        /// <summary>
        /// Convert the celcius to farenheit.
        /// </summary>
        /// <param name="input">input value to be converted</param>
        /// <param name="decimalplace">decimal points till to be rounded.</param>
        /// <returns></returns>
        public static double CelsiusToFahrenheit(double input, int decimalplace)
        {
            // Same rounding rules as above; for example, 37 at 1 place gives 98.6.
            return Math.Round(UnitConverters.CelsiusToFahrenheit(input), decimalplace);
        }
    }
}
