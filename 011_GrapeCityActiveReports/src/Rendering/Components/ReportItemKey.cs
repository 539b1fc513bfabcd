namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// What tells one rendered instance of a report item from the others (for toggles kept between
    /// renders). No item makes one yet: its only holder, a table's filler item, has none.
    /// </summary>
    internal sealed class ReportItemKey
    {
    }
}
