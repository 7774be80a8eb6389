/*
 * A file name paired with its content as a Base64 string.
 */
namespace GartaTro.Models
{
    public class FileData
    {
        public string FileName { get; set; }

        public string FileBase64Data { get; set; }
    }
}
