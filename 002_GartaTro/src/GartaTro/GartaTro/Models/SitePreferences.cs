/*
 * Site preferences: the temperature type as a free string and a manual-entry flag.
 */
namespace GartaTro.Models
{
    public class SitePreferences
    {
        public string TemperatureType { get; set; }

        public bool IsManualTemperature { get; set; }
    }
}
