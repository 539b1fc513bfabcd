namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix
{
    /// <summary>
    /// The corner of a tablix, above its row headers and left of its column headers.
    /// </summary>
    public interface ITablixCorner
    {
    }
}
