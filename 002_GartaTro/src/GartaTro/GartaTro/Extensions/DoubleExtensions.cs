/*
 * Converts temperatures between Celsius and Fahrenheit.
 */
namespace GartaTro.Extensions
{
    public static class DoubleExtensions
    {
        public static double ToFahrenheit(this double celsius)
        {
            // For example, 100 gives 180 + 32 = 212.
            return (celsius * 9 / 5) + 32;
        }

        public static double ToCelsius(this double fahrenheit)
        {
            return (fahrenheit - 32) * 5 / 9;
        }
    }
}
