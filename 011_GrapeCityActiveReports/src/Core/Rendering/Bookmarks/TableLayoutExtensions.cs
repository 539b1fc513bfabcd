/*
 * Builds a table's layout as rows of cells for a render context, using a layout factory.
 */
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    internal static class TableLayoutExtensions
    {
        public static LayoutList<LayoutList<LayoutCell>> TableLayout(this RenderContext context, ITable table)
        {
            // Without an IsLastPlace callback on the context, every index counts as a last place.
            TableLayoutFactory factory = new TableLayoutFactory(context, table, context.IsLastPlace ?? ((int index) => true));
            return factory.BuildLayout();
        }
    }
}
