namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A report item that can appear in the document map.
    /// </summary>
    public interface IDocumentMapItem
    {
    }
}
