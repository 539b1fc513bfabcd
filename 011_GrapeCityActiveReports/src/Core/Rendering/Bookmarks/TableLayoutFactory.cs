using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Lays a table out as a grid over its columns: its header rows; each group instance (its header
    /// rows, its subgroups or details, its footer rows) or, without groups, the rows of each detail;
    /// its footer rows. Hidden rows are left out; the footer goes only on the table's last place.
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
            var groups = _table.TableGroups;
            var body = _table.Header
                .Concat(groups.Count > 0 ? groups.SelectMany(GroupRows) : _table.Details.SelectMany(detail => detail.Rows))
                .Where(row => !row.Hidden).ToList();
            var rows = body.Concat(_table.Footer.Where(row => !row.Hidden)).ToList();
            return GridPartitioner.Grid(_table, rows, _table.Columns.ToList(), body.Count, _isLastPlace);
        }

        // A group instance: its header rows, its subgroups' rows or its details' rows, its footer rows.
        private static IEnumerable<ITableRow> GroupRows(ITableGroup group) =>
            group.Header
                .Concat(group.SubGroups.Count > 0 ? group.SubGroups.SelectMany(GroupRows) : group.Details.SelectMany(detail => detail.Rows))
                .Concat(group.Footer);
    }
}
