/*
 * Names image assets: three plain file names, one with no extension, and DownloadIcon, an
 * embedded-resource name built from SvgConstants.ResourcePath.
 */
namespace GartaTro
{
    public static class PngConstants
    {
        public static readonly string DashboardIcon = "dashboardLogo.png";
        public static readonly string NotificationIcon = "notifications.png";
        public static readonly string NoPreviewImage = "noPreviewImage";
        public static readonly string DownloadIcon = SvgConstants.ResourcePath + "downloadIcon.png";
    }
}
