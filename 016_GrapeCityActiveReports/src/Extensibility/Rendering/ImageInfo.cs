using System.IO;

namespace GrapeCity.ActiveReports.Extensibility.Rendering
{
    /// <summary>
    /// Image data with its MIME type; empty when no image was found.
    /// </summary>
    public sealed class ImageInfo
    {
        public ImageInfo()
        {
        }

        public ImageInfo(Stream stream, string mimeType)
        {
            Stream = stream;
            MimeType = mimeType;
        }

        public Stream Stream { get; }

        public string MimeType { get; }
    }
}
