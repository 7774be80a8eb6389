/*
 * Converts streams to Base64 text and Base64 text back to an image source, with null in either
 * direction giving null.
 */
using System;
using System.IO;
using Xamarin.Forms;

namespace GartaTro.Extensions
{
    public static class StreamExtensions
    {
        public static string GetBase64FromStream(this Stream stream)
        {
            if (stream == null)
            {
                return default;
            }

            if (stream is MemoryStream memoryStreamContext)
            {
                // ToArray returns the whole buffer whatever the Position; other streams are copied
                // from their current position to the end.
                return Convert.ToBase64String(memoryStreamContext.ToArray());
            }

            byte[] byteArray;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                byteArray = memoryStream.ToArray();
            }

            return Convert.ToBase64String(byteArray);
        }

        public static ImageSource GetImageSourceFromBase64String(this string base64)
        {
            if (base64 == null)
            {
                return default;
            }

            var imageBytes = Convert.FromBase64String(base64);
            // Each call of the factory makes a fresh stream over the same bytes, so the image can
            // be read again.
            return ImageSource.FromStream(() => new MemoryStream(imageBytes));
        }
    }
}
