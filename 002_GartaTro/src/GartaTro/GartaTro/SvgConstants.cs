/*
 * Names SVG icons stored as embedded resources in the assembly that defines App. Each name is
 * built by prefixing ResourcePath to a file name. Manifest resource names join the default
 * namespace, the folder path and the file name with dots, so these strings rely on the images
 * folder and the file names staying as they are. SvgAssembly is the assembly these names belong
 * to; a name is paired with it when loading a resource stream.
 */
using System.Reflection;

namespace GartaTro
{
    public static class SvgConstants
    {
        /// <summary>
        /// This is declared before the icon fields because static readonly fields initialize in
        /// textual order. Placed after them, each interpolation would see null and yield only the
        /// bare file name.
        /// </summary>
        public static readonly string ResourcePath = "GartaTro.images.";
        /// <summary>
        /// typeof(App).Assembly resolves to the assembly in which App is compiled. The images must
        /// be embedded in that same assembly for these names to be found there.
        /// </summary>
        public static readonly Assembly SvgAssembly = typeof(App).Assembly;
        public static readonly string GoodsInIcon = $"{ResourcePath}goodsInIcon.svg";
        public static readonly string CoreCookIcon = $"{ResourcePath}coreCookIcon.svg";
        public static readonly string ColdHoldIcon = $"{ResourcePath}coldHoldIcon.svg";
        public static readonly string HotHoldIcon = $"{ResourcePath}hotHoldIcon.svg";
        public static readonly string RefrigerationIcon = $"{ResourcePath}refrigerationIcon.svg";
        public static readonly string TracebilityIcon = $"{ResourcePath}tracebilityIcon.svg";
        public static readonly string HamburgerWhiteIcon = $"{ResourcePath}hamburgerWhiteIcon.svg";
        public static readonly string DranotraLogoIcon = $"{ResourcePath}dranotraLogoIcon.svg";
        public static readonly string SignOutIcon = $"{ResourcePath}signOutIcon.svg";
        public static readonly string HelpIcon = $"{ResourcePath}helpIcon.svg";
        public static readonly string CorrectIcon = $"{ResourcePath}correctIcon.svg";
        public static readonly string IncorrectIcon = $"{ResourcePath}incorrectIcon.svg";
        public static readonly string CorrectDisableIcon = $"{ResourcePath}correctDisableIcon.svg";
        public static readonly string IncorrectDisableIcon = $"{ResourcePath}incorrectDisableIcon.svg";
        public static readonly string SyncIcon = $"{ResourcePath}sync.svg";
        public static readonly string UserIcon = $"{ResourcePath}user.svg";
        public static readonly string StoreIcon = $"{ResourcePath}store.svg";
        public static readonly string NextArrowIcon = $"{ResourcePath}nextArrowIcon.svg";
        public static readonly string NotificationIcon = $"{ResourcePath}notification.svg";
        public static readonly string AlertTriangeIcon = $"{ResourcePath}alerttriangle.svg";
        public static readonly string BellIcon = $"{ResourcePath}bell.svg";
        /// <summary>
        /// Resource lookup by name is case-sensitive. The capitalized file names here and on the
        /// next three lines must match the embedded files exactly, for example
        /// "GartaTro.images.Closing.svg".
        /// </summary>
        public static readonly string ClosingIcon = $"{ResourcePath}Closing.svg";
        public static readonly string DefrostingIcon = $"{ResourcePath}Defrosting.svg";
        public static readonly string FreezingIcon = $"{ResourcePath}Freezing.svg";
        public static readonly string OpeningIcon = $"{ResourcePath}Opening.svg";
        public static readonly string HomeIcon = $"{ResourcePath}homeIcon.svg";
        public static readonly string SettingsIcon = $"{ResourcePath}settingsIcon.svg";
        public static readonly string SyncMenuIcon = $"{ResourcePath}syncIcon.svg";
        public static readonly string InfoIcon = $"{ResourcePath}info.svg";
        public static readonly string EyeIcon = $"{ResourcePath}eye.svg";
        public static readonly string DisconnectedBluetooth = $"{ResourcePath}bluetoothdisconnected.svg";
        public static readonly string DownArrow = $"{ResourcePath}arrowdown.svg";
    }
}
