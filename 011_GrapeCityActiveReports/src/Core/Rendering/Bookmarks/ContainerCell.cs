using System.Collections.Generic;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// A container cell: a page's piece of content (its range) or an item holding others, with the
    /// cells placed in it.
    /// </summary>
    internal sealed class ContainerCell : LayoutCell
    {
        public ContainerCell(IContentRange range, int width, int height, Arrangement2 arrangement, IEnumerable<PlacedCell> cells)
            : base(null, 0, 0, width, height, cells)
        {
            Range = range;
            Arrangement = arrangement;
        }

        public ContainerCell(IReportItem item, int width, int height, Arrangement2 arrangement, IEnumerable<PlacedCell> cells)
            : base(item, 0, 0, width, height, cells)
        {
            Arrangement = arrangement;
        }

        public IContentRange Range { get; }

        public Arrangement2 Arrangement { get; }
    }
}
