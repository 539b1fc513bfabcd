namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A report item of this kind; the renderers pick their drawing by it.
    /// </summary>
    public interface IFormattedText : IReportItem
    {
    }
}
