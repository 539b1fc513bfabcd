/*
 * Maps a tablix's rendered row and column leaves onto its body definition. LeafIndex numbers a
 * hierarchy's leaf definitions depth-first in template order. Rows and Columns rebuild those
 * indexes on every access, then give each rendered leaf the body row, column or cell at its
 * definition's number. A leaf is dropped if its definition is not a leaf of the hierarchy or its
 * number is past the body's rows, columns or cells. Each Row keeps the shared column leaves and
 * column index, so its cells can join the row leaf's data scope with each column leaf's scope.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Components.Table;

namespace GrapeCity.ActiveReports.ReportsCore.Rendering.Components.Tablix
{
    /// <summary>
    /// The body of a rendered tablix: a row per row leaf and a column per column leaf. A leaf takes the
    /// body row (column) its definition stands for: the n-th leaf of the hierarchy's definitions, in
    /// template order. A cell's items are evaluated in the rows its row and column leaves share. A tablix
    /// whose column hierarchy has no members (as the engine's model allows) has its body columns as they are.
    /// </summary>
    internal sealed class TablixBodyItem : ITablixBody
    {
        private readonly Tablix _tablix;

        public TablixBodyItem(Tablix tablix)
        {
            _tablix = tablix;
        }

        public IItemCollection<ITableRow> Rows
        {
            get
            {
                var body = _tablix.Definition.TablixBody;
                var rowIndex = LeafIndex(_tablix.Definition.TablixRowHierarchy);
                var columnIndex = LeafIndex(_tablix.Definition.TablixColumnHierarchy);
                // The column leaves are listed once here and shared by every Row, so all rows see
                // the same column order.
                var columns = _tablix.ColumnLeafs.ToList();
                // A row leaf numbered 2 takes body.TablixRows[2]; if the body has only two rows,
                // that leaf is skipped rather than indexing past the list.
                return _tablix.RowLeafs
                    .Where(row => rowIndex.ContainsKey(row.Definition) && rowIndex[row.Definition] < body.TablixRows.Count)
                    .Select(row => (ITableRow)new Row(_tablix, body.TablixRows[rowIndex[row.Definition]], row, columns, columnIndex))
                    .ToLazyItemCollection();
            }
        }

        public IItemCollection<ITableColumn> Columns
        {
            get
            {
                var body = _tablix.Definition.TablixBody;
                var columnIndex = LeafIndex(_tablix.Definition.TablixColumnHierarchy);
                // With no column members there are no column leaves to match, so each body column
                // is passed on with its own width.
                if (_tablix.Definition.TablixColumnHierarchy.TablixMembers.Count == 0)
                    return body.TablixColumns.Select(column => (ITableColumn)new Column(column.Width)).ToLazyItemCollection();
                return _tablix.ColumnLeafs
                    .Where(column => columnIndex.ContainsKey(column.Definition) && columnIndex[column.Definition] < body.TablixColumns.Count)
                    .Select(column => (ITableColumn)new Column(body.TablixColumns[columnIndex[column.Definition]].Width))
                    .ToLazyItemCollection();
            }
        }

        /// <summary>
        /// Only childless members get a number, which is the count numbered so far; a member with
        /// children gets none and its children are walked instead. For [A(B, C), D] this gives B=0,
        /// C=1, D=2, and A is absent.
        /// </summary>
        private static Dictionary<TablixMember, int> LeafIndex(TablixHierarchy hierarchy)
        {
            var index = new Dictionary<TablixMember, int>();
            void Walk(IEnumerable<TablixMember> members)
            {
                foreach (var member in members)
                {
                    if (member.TablixMembers.Count == 0)
                        index[member] = index.Count;
                    else
                        Walk(member.TablixMembers);
                }
            }
            Walk(hierarchy.TablixMembers);
            return index;
        }

        /// <summary>
        /// One rendered body row: the body row definition it was matched to, and the row leaf whose
        /// data scope its cells are evaluated in.
        /// </summary>
        private sealed class Row : ITableRow
        {
            private readonly Tablix _tablix;
            private readonly TableRow _definition;
            private readonly TablixMemberItem _leaf;
            private readonly IList<TablixMemberItem> _columns;
            private readonly Dictionary<TablixMember, int> _columnIndex;

            public Row(Tablix tablix, TableRow definition, TablixMemberItem leaf, IList<TablixMemberItem> columns, Dictionary<TablixMember, int> columnIndex)
            {
                _tablix = tablix;
                _definition = definition;
                _leaf = leaf;
                _columns = columns;
                _columnIndex = columnIndex;
            }

            public bool Hidden => false;

            public Length Height => _definition.Height;

            /// <summary>
            /// With column leaves, each leaf takes the cell at its leaf number, and that cell's
            /// items are evaluated in the intersection of the row leaf's and column leaf's scopes,
            /// so a cell under a row group instance and a column group instance sees only the rows
            /// both share. With an empty column leaf list, every cell of the body row is used in
            /// the row leaf's scope alone.
            /// </summary>
            public IEnumerable<ITableCell> Cells => _columns.Count == 0
                ? _definition.TableCells.Select(cell => new TableCellInstance(cell,
                    cell.ReportItems.Select(item => (IReportItem)new ReportItemInstance(_tablix.RenderingContext, item, _leaf.DataMember.Scope))))
                : _columns
                    .Where(column => _columnIndex.TryGetValue(column.Definition, out var i) && i < _definition.TableCells.Count)
                    .Select(column => new TableCellInstance(_definition.TableCells[_columnIndex[column.Definition]],
                        _definition.TableCells[_columnIndex[column.Definition]].ReportItems
                            .Select(item => (IReportItem)new ReportItemInstance(_tablix.RenderingContext, item, _leaf.DataMember.Scope.Intersect(column.DataMember.Scope)))));
        }

        /// <summary>
        /// Carries only the width of the body column it was matched to.
        /// </summary>
        private sealed class Column : ITableColumn
        {
            public Column(Length width)
            {
                Width = width;
            }

            public Length Width { get; }
        }
    }
}
