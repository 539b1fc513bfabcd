using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// The style and action of the report item a layout area shows.
    /// </summary>
    public static class LayoutAreaExtensions
    {
        public static IStyle GetStyle(this ILayoutArea area) => area.ReportItem?.Style;

        public static IAction GetAction(this ILayoutArea area) => area.ReportItem?.Action;
    }
}
