/*
 * Two temperature units, 0 and 1, matching DeviceUnit's first two values.
 */
namespace GartaTro.Enums
{
    public enum TemperatureUnit
    {
        Celsius = 0,

        Fahrenheit = 1
    }
}
