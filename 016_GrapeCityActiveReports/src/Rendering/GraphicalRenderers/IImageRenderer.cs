namespace GrapeCity.ActiveReports.Rendering.GraphicalRenderers
{
    /// <summary>
    /// The renderer a rendering extension asks its renderers factory for, to turn the data of an
    /// image item into an image it can draw.
    /// </summary>
    public interface IImageRenderer
    {
    }
}
