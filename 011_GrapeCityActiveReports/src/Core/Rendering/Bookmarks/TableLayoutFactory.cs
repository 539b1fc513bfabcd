using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Lays a table out as a grid over its columns: its header rows; each group instance (its header
    /// rows, its subgroups or details, its footer rows) or, without groups, the rows of each detail;
    /// its footer rows. Hidden rows are left out; the footer goes only on the table's last place.
    /// In a filler context it lays out the blank rows that fill the table's frame instead.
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
            if (_context.IsFiller)
                return FillerLayout();
            var body = BodyRows(_table).ToList();
            var rows = body.Concat(_table.Footer.Where(row => !row.Hidden)).ToList();
            return GridPartitioner.Grid(_table, rows, _table.Columns.ToList(), body.Count, _isLastPlace);
        }

        /// <summary>
        /// The blank rows that fill a place: as many as fit, numbered on from the table's last detail
        /// row; nothing when the table has no row that can fill.
        /// </summary>
        private LayoutList<LayoutList<LayoutCell>> FillerLayout()
        {
            var fill = (_table as ITableRenderItem)?.CreateFillRows(null);
            if (fill == null)
                return LayoutLists.Zero<LayoutList<LayoutCell>>();
            var columns = _table.Columns.ToList();
            return new LayoutList<LayoutList<LayoutCell>>(available =>
            {
                var rows = new List<ITableRow>();
                var height = 0;
                for (var row = fill(0); row.Height.ToTwips() > 0 && height + (int)row.Height.ToTwips() <= available; row = fill(rows.Count))
                {
                    rows.Add(row);
                    height += (int)row.Height.ToTwips();
                }
                if (rows.Count == 0)
                    return LayoutResults.Complete(0, LayoutLists.Zero<LayoutCell>(), EndSection.None);
                var strip = GridPartitioner.Grid(_table, rows, columns, rows.Count, place => true).Invoke(available);
                return LayoutResults.Complete(strip.Size, strip.Body, EndSection.None);
            });
        }

        /// <summary>The visible rows of a table above its footer: its header rows, then its group instances or its details.</summary>
        public static IEnumerable<ITableRow> BodyRows(ITable table)
        {
            var groups = table.TableGroups;
            return table.Header
                .Concat(groups.Count > 0 ? groups.SelectMany(GroupRows) : table.Details.SelectMany(detail => detail.Rows))
                .Where(row => !row.Hidden);
        }

        // A group instance: its header rows, its subgroups' rows or its details' rows, its footer rows.
        private static IEnumerable<ITableRow> GroupRows(ITableGroup group) =>
            group.Header
                .Concat(group.SubGroups.Count > 0 ? group.SubGroups.SelectMany(GroupRows) : group.Details.SelectMany(detail => detail.Rows))
                .Concat(group.Footer);
    }
}
