using System;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Lays a table out as a grid: its visible header rows, the rows of each detail, then its
    /// visible footer rows, over its columns. The footer goes only on the table's last place.
    /// </summary>
    internal sealed class TableLayoutFactory
    {
        private readonly RenderContext _context;
        private readonly ITable _table;
        private readonly Func<int, bool> _isLastPlace;

        public TableLayoutFactory(RenderContext context, ITable table, Func<int, bool> isLastPlace)
        {
            _context = context;
            _table = table;
            _isLastPlace = isLastPlace;
        }

        public LayoutList<LayoutList<LayoutCell>> BuildLayout()
        {
            var body = _table.Header.Concat(_table.Details.SelectMany(detail => detail.Rows)).Where(row => !row.Hidden).ToList();
            var rows = body.Concat(_table.Footer.Where(row => !row.Hidden)).ToList();
            return GridPartitioner.Grid(_table, rows, _table.Columns.ToList(), body.Count, _isLastPlace);
        }
    }
}
