/*
 * A photo's file name, its Base64 content and a SiteID.
 */
namespace GartaTro.Models
{
    public class PhotoData
    {
        public string FileName { get; set; }

        public string PhotoBase64Data { get; set; }

        public int SiteID { get; set; }
    }
}
