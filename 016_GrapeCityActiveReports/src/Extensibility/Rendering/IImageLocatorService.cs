using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Extensibility.Rendering
{
    /// <summary>
    /// Finds the data of the images that report items, layout areas and background styles show.
    /// </summary>
    public interface IImageLocatorService
    {
        ImageInfo GetImageData(ILayoutArea area, bool useCache);

        ImageInfo GetImageData(IImage image, bool useCache);

        ImageInfo GetImageData(IStyle style, bool useCache);
    }
}
