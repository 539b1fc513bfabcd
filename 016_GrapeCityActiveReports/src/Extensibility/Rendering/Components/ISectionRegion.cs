namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A report item that can start a new section of the output.
    /// </summary>
    public interface ISectionRegion
    {
    }
}
