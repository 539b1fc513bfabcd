using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Cuts a grid (twips) into pages: rows top to bottom by the height each page has, then each
    /// strip of rows left to right by the width each page has.
    /// </summary>
    internal static class GridPartitioner
    {
        /// <summary>
        /// A grid that may be cut anywhere; the piece at (x, y) of the grid gets cell(x, y).
        /// </summary>
        public static LayoutList<LayoutList<T>> Divisible<T>(int width, int height, Func<int, int, T> cell)
        {
            return Cut(0, height, (y, h) => Cut(0, width, (x, w) => cell(x, y)));
        }

        /// <summary>
        /// A grid that cannot be cut: it goes whole on a place that has room for it, and fails on one
        /// that has not. Its piece is cell(width, height).
        /// </summary>
        public static LayoutList<LayoutList<T>> Fixed<T>(int width, int height, Func<int, int, T> cell)
        {
            return new LayoutList<LayoutList<T>>(availableHeight => availableHeight < height
                ? LayoutResults.Fail<LayoutList<T>>()
                : LayoutResults.Complete(height, new LayoutList<T>(availableWidth => availableWidth < width
                    ? LayoutResults.Fail<T>()
                    : LayoutResults.Complete(width, cell(width, height), EndSection.None)), EndSection.None));
        }

        /// <summary>
        /// Layouts one after another, each from a new place on: the next starts once the one before is
        /// complete. <paramref name="owner"/> is the item they lay out.
        /// </summary>
        public static LayoutList<LayoutList<T>> VerticalStack<T>(LazyList<LayoutList<LayoutList<T>>> layouts, IReportItem owner)
        {
            return new LayoutList<LayoutList<T>>(available =>
            {
                var result = layouts.Head.Invoke(available);
                if (result.IsFailed)
                    return result;
                var rest = result.Tail != null ? LazyLists.Cons(result.Tail, layouts.Tail) : layouts.Tail;
                return LayoutResults.WithTail(result, rest == null ? null : VerticalStack(rest, owner));
            });
        }

        /// <summary>The layout with a page break before it (Start) or after it (End).</summary>
        public static LayoutList<LayoutList<T>> PageBreak<T>(LayoutList<LayoutList<T>> layout, BreakLocation location, EndSection endSection)
        {
            if (location == BreakLocation.Start)
                return new LayoutList<LayoutList<T>>(available => LayoutResults.PageBreak(layout, endSection));
            return BreakAfter(layout, endSection);
        }

        private static LayoutList<LayoutList<T>> BreakAfter<T>(LayoutList<LayoutList<T>> layout, EndSection endSection)
        {
            return new LayoutList<LayoutList<T>>(available =>
            {
                var result = layout.Invoke(available);
                if (result.IsFailed)
                    return result;
                return result.Tail == null
                    ? new LayoutResult<LayoutList<T>>(false, result.IsPageBreak, result.Size, result.Body, null, endSection)
                    : LayoutResults.WithTail(result, BreakAfter(result.Tail, endSection));
            });
        }

        private static LayoutList<T> Cut<T>(int offset, int length, Func<int, int, T> piece)
        {
            return new LayoutList<T>(available =>
            {
                if (available <= 0)
                    return LayoutResults.Fail<T>();
                var size = Math.Min(available, length - offset);
                var body = piece(offset, size);
                return offset + size >= length
                    ? LayoutResults.Complete(size, body, EndSection.None)
                    : LayoutResults.Split(size, body, Cut(offset + size, length, piece), EndSection.None);
            });
        }

        /// <summary>
        /// The grid of table rows (a cell starts in the first column its row's earlier cells leave free).
        /// </summary>
        public static LayoutList<LayoutList<LayoutCell>> Grid(IReportItem owner, IList<ITableRow> rows, IList<ITableColumn> columns, int footerStart, Func<int, bool> isLastPlace)
        {
            var cells = new List<GridCell>();
            for (var r = 0; r < rows.Count; r++)
            {
                var column = 0;
                foreach (var cell in rows[r].Cells)
                {
                    cells.Add(new GridCell(r, column, cell.RowSpan, cell.ColSpan, cell.ReportItems.FirstOrDefault()));
                    column += Math.Max(1, cell.ColSpan);
                }
            }
            return Grid(owner,
                rows.Select(row => (int)row.Height.ToTwips()).ToList(),
                columns.Select(column => (int)column.Width.ToTwips()).ToList(),
                cells, footerStart, isLastPlace);
        }

        /// <summary>
        /// A grid of rows and columns that is cut only between them (never through a row, a column or
        /// a spanned cell). A row or column larger than a whole page still goes on a page of its own.
        /// Rows from <paramref name="footerStart"/> on are laid out only on a place that is the last
        /// one (isLastPlace(index of the place)); earlier places stop before them.
        /// </summary>
        public static LayoutList<LayoutList<LayoutCell>> Grid(IReportItem owner, IList<int> rowHeights, IList<int> columnWidths, IList<GridCell> cells, int footerStart, Func<int, bool> isLastPlace)
        {
            return Rows(owner, rowHeights, columnWidths, cells, footerStart, isLastPlace, 0, 0);
        }

        private static LayoutList<LayoutList<LayoutCell>> Rows(IReportItem owner, IList<int> rowHeights, IList<int> columnWidths, IList<GridCell> cells, int footerStart, Func<int, bool> isLastPlace, int first, int place)
        {
            return new LayoutList<LayoutList<LayoutCell>>(available =>
            {
                if (available <= 0)
                    return LayoutResults.Fail<LayoutList<LayoutCell>>();
                var limit = isLastPlace(place) ? rowHeights.Count : Math.Max(first, Math.Min(footerStart, rowHeights.Count));
                var end = Take(rowHeights, first, limit, available, end2 => cells.Where(c => c.Row >= first && c.Row < end2).Select(c => c.Row + c.RowSpan).DefaultIfEmpty(end2).Max());
                var height = Sum(rowHeights, first, end);
                var strip = cells.Where(c => c.Row >= first && c.Row < end).ToList();
                var body = Columns(owner, rowHeights, columnWidths, strip, first, height, 0);
                return end >= rowHeights.Count
                    ? LayoutResults.Complete(height, body, EndSection.None)
                    : LayoutResults.Split(height, body, Rows(owner, rowHeights, columnWidths, cells, footerStart, isLastPlace, end, place + 1), EndSection.None);
            });
        }

        private static LayoutList<LayoutCell> Columns(IReportItem owner, IList<int> rowHeights, IList<int> columnWidths, IList<GridCell> strip, int firstRow, int height, int first)
        {
            return new LayoutList<LayoutCell>(available =>
            {
                if (available <= 0)
                    return LayoutResults.Fail<LayoutCell>();
                var end = Take(columnWidths, first, columnWidths.Count, available, end2 => strip.Where(c => c.Column >= first && c.Column < end2).Select(c => c.Column + c.ColSpan).DefaultIfEmpty(end2).Max());
                var width = Sum(columnWidths, first, end);
                var placed = strip
                    .Where(c => c.Column >= first && c.Column < end)
                    .Select(c => new LayoutCell(c.Item, Sum(columnWidths, first, c.Column), Sum(rowHeights, firstRow, c.Row),
                        Sum(columnWidths, c.Column, c.Column + c.ColSpan), Sum(rowHeights, c.Row, c.Row + c.RowSpan)));
                var body = new LayoutCell(owner, 0, 0, width, height, placed);
                return end >= columnWidths.Count
                    ? LayoutResults.Complete(width, body, EndSection.None)
                    : LayoutResults.Split(width, body, Columns(owner, rowHeights, columnWidths, strip, firstRow, height, end), EndSection.None);
            });
        }

        /// <summary>
        /// The end (exclusive) of the run of sizes from <paramref name="first"/> that fits in
        /// <paramref name="available"/>, widened to whole spans; at least one unless none is left before the limit.
        /// </summary>
        private static int Take(IList<int> sizes, int first, int limit, int available, Func<int, int> spanEnd)
        {
            var end = first;
            var used = 0;
            while (end < limit)
            {
                var next = Math.Max(end + 1, spanEnd(end + 1));
                var extent = Sum(sizes, end, next);
                if (end > first && used + extent > available)
                    break;
                used += extent;
                end = next;
            }
            return Math.Min(end, sizes.Count);
        }

        private static int Sum(IList<int> sizes, int from, int to)
        {
            var sum = 0;
            for (var i = from; i < to && i < sizes.Count; i++)
                sum += sizes[i];
            return sum;
        }
    }

    /// <summary>
    /// A cell of a grid: its first row and column, how many it spans, and its item.
    /// </summary>
    internal struct GridCell
    {
        public GridCell(int row, int column, int rowSpan, int colSpan, IReportItem item)
        {
            Row = row;
            Column = column;
            RowSpan = Math.Max(1, rowSpan);
            ColSpan = Math.Max(1, colSpan);
            Item = item;
        }

        public int Row { get; }

        public int Column { get; }

        public int RowSpan { get; }

        public int ColSpan { get; }

        public IReportItem Item { get; }
    }
}
