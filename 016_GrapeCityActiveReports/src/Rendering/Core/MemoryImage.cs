/*
 * Resolves a placed image's bytes for renderers. The item answers GetService for
 * IImageLocatorService with itself, and GetImageData tries the evaluated value first as raw bytes,
 * then as an embedded image name, then as a file path under the scope's base directory. Source and
 * Sizing parse the definition's strings case-insensitively and fall back to External and AutoSize.
 */
using System;
using System.IO;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Layout;

namespace GrapeCity.ActiveReports.Rendering.Core
{
    /// <summary>
    /// A placed image, with its data in memory: the bytes its value gives (a database image), the
    /// image of the template its value names (an embedded image), or the bytes of the file its value
    /// names, relative to the template's folder (an external image).
    /// </summary>
    internal sealed class MemoryImage : RuntimeItem, IImage, IImageLocatorService
    {
        /// <summary>
        /// Taken from the scope at construction; when it is null, external paths are resolved
        /// against the process's current directory.
        /// </summary>
        private readonly string _baseDirectory;

        public MemoryImage(PageReportModel.Image definition, DataScope scope) : base(definition, scope)
        {
            _baseDirectory = scope.BaseDirectory;
        }

        private PageReportModel.Image Image => (PageReportModel.Image)Definition;

        public object Value => Image.Value.Evaluate(Scope);

        public ImageSource Source => Enum.TryParse(Image.Source, true, out ImageSource source) ? source : ImageSource.External;

        public ImageSizing Sizing => Enum.TryParse(Image.Sizing, true, out ImageSizing sizing) ? sizing : ImageSizing.AutoSize;

        public string HorizontalAlignment => Text(Definition.Style.TextAlign);

        public string VerticalAlignment => Text(Definition.Style.VerticalAlign);

        public override object GetService(Type serviceType) => serviceType == typeof(IImageLocatorService) ? this : null;

        ImageInfo IImageLocatorService.GetImageData(IImage image, bool useCache)
        {
            // Read once, since Value re-evaluates the expression on every access.
            var value = Value;
            // A byte array is used whatever Source says, and its MIME type comes from the
            // definition.
            if (value is byte[] bytes)
                return new ImageInfo(new MemoryStream(bytes), Image.MIMEType);
            if (value is string name && string.Equals(Image.Source, "Embedded", StringComparison.OrdinalIgnoreCase))
            {
                var embedded = Scope.GetEmbeddedImage(name);
                // The embedded image's Key is passed where the other branches pass the
                // definition's MIME type.
                if (embedded.Value != null)
                    return new ImageInfo(new MemoryStream(embedded.Value), embedded.Key);
            }
            if (value is string path && string.Equals(Image.Source, "External", StringComparison.OrdinalIgnoreCase))
            {
                var file = Path.Combine(_baseDirectory ?? string.Empty, path);
                // A missing file falls through to an empty ImageInfo rather than throwing.
                if (File.Exists(file))
                    return new ImageInfo(new MemoryStream(File.ReadAllBytes(file)), Image.MIMEType);
            }
            return new ImageInfo();
        }

        /// <summary>
        /// Lookups by area or by style always give an empty ImageInfo.
        /// </summary>
        ImageInfo IImageLocatorService.GetImageData(Extensibility.Layout.ILayoutArea area, bool useCache) => new ImageInfo();

        ImageInfo IImageLocatorService.GetImageData(IStyle style, bool useCache) => new ImageInfo();
    }
}
