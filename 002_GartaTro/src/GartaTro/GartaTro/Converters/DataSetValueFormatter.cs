/*
 * Formats chart values as two-decimal numbers followed by a Celsius or Fahrenheit sign, picked
 * from the preferences of a ContextHolder resolved from the app container.
 */
using System;
using GartaTro.Locale;
using GartaTro.Models;
using UltimateXF.Widget.Charts.Models.Formatters;
using Autofac;

namespace GartaTro.Converters
{
    /// <summary>
    /// Chart data point formatter.
    /// </summary>
    public class DataSetValueFormatter : IDataSetValueFormatter
    {
        private ContextHolder contextHolder = App.DiContainer.Resolve<ContextHolder>();
        private const string stringConvertorConstant = "N2";

        public string GetFormattedValue(float value, int dataSetIndex)
        {
            string symbol;
            // A null holder, preferences or temperature type falls back to the Celsius sign.
            symbol = contextHolder?.CurrentPreferences?.TemperatureType?.Equals(
                GlobalConstants.PreferencesKey.CelsiusUnit, StringComparison.OrdinalIgnoreCase) ?? true
                ? Strings.Global_DegreeCelciusSign
                : Strings.Global_DegreeFarenheit;
            // For example, 4.5 with Celsius preferred gives "4.50" followed by the sign.
            return $"{value.ToString(stringConvertorConstant)}{symbol}";
        }
    }
}
