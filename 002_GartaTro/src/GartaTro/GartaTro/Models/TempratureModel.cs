/*
 * A temperature kept as text together with its TemperatureUnit.
 */
using GartaTro.Enums;

namespace GartaTro.Models
{
    public class TempratureModel
    {
        public string TempValue { get; set; }

        public TemperatureUnit TempType { get; set; }
    }
}
