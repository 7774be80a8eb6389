/*
 * Settings entries numbered 0 to 3: Bluetooth, Site, DumpLogFile, About.
 */
namespace GartaTro.Enums
{
    public enum SettingsType
    {
        Bluetooth = 0,

        Site = 1,

        DumpLogFile = 2,

        About = 3
    }
}
