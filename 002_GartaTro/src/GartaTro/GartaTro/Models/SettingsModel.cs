/*
 * A settings list entry typed by SettingsType. DisplayText is an alias of SettingText, and no
 * property here raises change notifications.
 */
using GartaTro.Enums;

namespace GartaTro.Models
{
    public class SettingsModel : IBaseListDisplayModel
    {
        public int SettingID { get; set; }

        public string SettingText { get; set; }

        public SettingsType SettingsType { get; set; }

        public string DisplayText
        {
            get => SettingText;
            set => SettingText = value;
        }

        public bool IsCellItemSelected { get; set; }
    }
}
