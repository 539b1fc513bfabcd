using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Matrix;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Lays a matrix out as a grid whose row and column lines are the edges of its data cells; each
    /// cell spans the rows and columns it covers, so a page is cut only between cells.
    /// </summary>
    internal sealed class MatrixLayoutBuilder
    {
        private readonly RenderContext _context;
        private readonly IMatrix _matrix;

        public MatrixLayoutBuilder(RenderContext context, IMatrix matrix)
        {
            _context = context;
            _matrix = matrix;
        }

        public LayoutList<LayoutList<LayoutCell>> BuildLayout()
        {
            var items = _matrix.DataCells.Where(item => !item.Hidden).ToList();
            var ys = Lines(items.Select(i => (int)i.Top.ToTwips()), items.Select(i => (int)(i.Top.ToTwips() + i.Height.ToTwips())));
            var xs = Lines(items.Select(i => (int)i.Left.ToTwips()), items.Select(i => (int)(i.Left.ToTwips() + i.Width.ToTwips())));
            var cells = items.Select(i =>
            {
                int row = ys.IndexOf((int)i.Top.ToTwips()), column = xs.IndexOf((int)i.Left.ToTwips());
                return new GridCell(row, column,
                    ys.IndexOf((int)(i.Top.ToTwips() + i.Height.ToTwips())) - row,
                    xs.IndexOf((int)(i.Left.ToTwips() + i.Width.ToTwips())) - column, i);
            }).ToList();
            return GridPartitioner.Grid(_matrix, Sizes(ys), Sizes(xs), cells, ys.Count - 1, _context.IsLastPlace ?? (index => true));
        }

        private static List<int> Lines(IEnumerable<int> starts, IEnumerable<int> ends) =>
            new[] { 0 }.Concat(starts).Concat(ends).Distinct().OrderBy(x => x).ToList();

        private static List<int> Sizes(List<int> lines) => lines.Skip(1).Select((line, i) => line - lines[i]).ToList();
    }
}
