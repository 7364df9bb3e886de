using System;
using System.Drawing;
using System.IO;

namespace SelbeTro.Common.Helpers
{
    /// <summary>
    /// Base64 text to objects.
    /// </summary>
    public class Base64Helper
    {
        public static Image ImageFromBase64String(string base64)
        {
            // Copied into a Bitmap while the stream is still open, because an image from
            // Image.FromStream needs its stream for as long as the image lives.
            using (MemoryStream stream = new MemoryStream(Convert.FromBase64String(base64)))
                return new Bitmap(Image.FromStream(stream));
        }
    }
}
