using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Matrix;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix;
using GrapeCity.ActiveReports.Layout;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Lays out any report item: a table, tablix, matrix or fixed page by its own layout; any other
    /// item as one cell of its frame's size that is never cut.
    /// </summary>
    internal static class ReportItemLayout
    {
        /// <param name="extent">Unused by the items laid out here; callers pass the default.</param>
        public static LayoutList<LayoutList<LayoutCell>> ComposeLayout(RenderContext context, IReportItem item, int width, int height, Size<int> extent)
        {
            switch (item)
            {
                case ITable table:
                    return context.TableLayout(table);
                case ITablix tablix:
                    return context.TablixLayout(tablix);
                case IMatrix matrix:
                    return context.MatrixLayout(matrix);
                case IFixedPage fixedPage:
                    return context.FixedPageLayout(fixedPage);
                default:
                    return GridPartitioner.Fixed(width, height, (w, h) => new LayoutCell(item, 0, 0, w, h));
            }
        }
    }
}
