using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// A named entry of the layout metadata (for example a table-of-contents label) and where it
    /// was laid out.
    /// </summary>
    public interface IMetadataDictionaryEntry
    {
        string Name { get; }

        IReportItem ReportItem { get; }

        ILayoutArea LayoutArea { get; }
    }
}
