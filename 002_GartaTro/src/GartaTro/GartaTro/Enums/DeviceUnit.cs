/*
 * Units numbered 0 to 4; Celsius and Fahrenheit match TemperatureUnit's values.
 */
namespace GartaTro.Enums
{
    public enum DeviceUnit
    {
        Celsius = 0,
        Fahrenheit = 1,
        Ph = 2,
        Relativehumidity = 3,
        Unknown = 4
    }
}
