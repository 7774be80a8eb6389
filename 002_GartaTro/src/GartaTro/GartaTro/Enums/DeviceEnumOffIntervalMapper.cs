using System.Collections.Generic;

namespace GartaTro.Enums
{
    /// <summary>
    /// Device off interval enum mapper.
    /// </summary>
    public static class DeviceEnumOffIntervalMapper
    {
        /// <summary>
        /// This dictionary holds the device enum to interval value.
        /// </summary>
        static readonly Dictionary<DeviceAutoOFFIntervalEnum, double> mapper = new Dictionary<DeviceAutoOFFIntervalEnum, double>()
        {
            {DeviceAutoOFFIntervalEnum.NEVER,0 },
            {DeviceAutoOFFIntervalEnum.FIFTEEN,0.15 },
            {DeviceAutoOFFIntervalEnum.THIRTY,0.30 },
            {DeviceAutoOFFIntervalEnum.ONE,1 },
            {DeviceAutoOFFIntervalEnum.TWO,2 },
            {DeviceAutoOFFIntervalEnum.FOUR,4 },
            {DeviceAutoOFFIntervalEnum.SIX,6 },
        };

        /// <summary>
        /// Returns the interval value
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public static double GetInterval(DeviceAutoOFFIntervalEnum item)
        {
            // NEVER maps to 0; a value missing from the dictionary throws KeyNotFoundException.
            return mapper[item];
        }
    }
}
