namespace GrapeCity.ActiveReports.Rendering.GraphicalRenderers
{
    /// <summary>
    /// The value of an image whose expression gives a data visualizer rather than image data: the renderers
    /// draw it as an image of the item's size (DataVisualizerInfoExtensions.GetImage).
    /// </summary>
    public class DataVisualizerInfo
    {
    }
}
