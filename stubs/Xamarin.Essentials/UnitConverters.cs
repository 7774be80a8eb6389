// Stand-in for Xamarin.Essentials: UnitConverters (temperature).
namespace Xamarin.Essentials
{
    public static class UnitConverters
    {
        public static double FahrenheitToCelsius(double fahrenheit)
        {
            return (fahrenheit - 32) / 1.8;
        }

        public static double CelsiusToFahrenheit(double celsius)
        {
            return celsius * 1.8 + 32;
        }
    }
}
