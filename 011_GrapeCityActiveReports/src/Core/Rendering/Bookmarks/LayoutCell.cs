using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// A laid-out piece of a report item on one page (in twips): the item, where the piece sits in
    /// its parent, its size, and the cells laid out inside it (positions relative to this cell).
    /// </summary>
    internal class LayoutCell
    {
        public LayoutCell(IReportItem item, int left, int top, int width, int height, IEnumerable<LayoutCell> cells = null)
        {
            Item = item;
            Left = left;
            Top = top;
            Width = width;
            Height = height;
            Cells = (cells ?? Enumerable.Empty<LayoutCell>()).ToList();
        }

        public IReportItem Item { get; }

        public int Left { get; }

        public int Top { get; }

        public int Width { get; }

        public int Height { get; }

        public IReadOnlyList<LayoutCell> Cells { get; }

        /// <summary>The cell itself; a cell wrapping another gives that one.</summary>
        public virtual LayoutCell Body => this;
    }
}
