namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// Lays a report out into pages.
    /// </summary>
    public interface ILayoutEngine
    {
        ILayoutTree BuildLayout(LayoutInfo layoutInfo);
    }
}
