/*
 * Lays chart legend entries out in a single row or a grid. `_measure` measures each visible entry,
 * works out a content size and stores one rectangle per placed entry in `itemBounds`.
 * `_orientation` chooses how a non-finite size is turned into a grid. `LayoutChildren` later
 * shifts those stored rectangles by the legend's origin and lays each entry out in its rectangle.
 * `Init` clears the stored bounds and content size. Until `_measure` runs again, `LayoutChildren`
 * and `DrawOverlay` do nothing.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendLayout2 : LegendItemsViewBase
    {
        /// <summary>
        /// Entry rectangles relative to the legend's content origin, in the same order as
        /// `layoutedItems`; null after `Init` until the next `_measure`.
        /// </summary>
        private List<IRectangle> itemBounds;
        /// <summary>
        /// Visible entries from the last measure, trimmed in `LayoutChildren` to the number of
        /// placed rectangles.
        /// </summary>
        private List<ILegendItemView> layoutedItems;
        /// <summary>
        /// Size returned by `calcInnerContentSize`; null after `Init` until `_measure` stores a
        /// copy of the final available size.
        /// </summary>
        private ISize contentSize;
        public LegendLayout2(ILegendView legendView, List<ILegendItemView> itemViews) : base(legendView, itemViews)
        {
        }
        public override List<ILegendItemView> _layoutedLegendItemViews()
        {
            return layoutedItems;
        }
        public override Orientation _orientation()
        {
            // Orientation is taken from the first source that sets one: this legend's own option,
            // then the plot area definition's legend option, then the config option's legend.
            Orientation? orientation = _legendView()._option.orientation;
            if (orientation.HasValue)
            {
                return EnumHelpers._toNonNullEnum<Orientation>(orientation, (Orientation)ChartDataLoader.GetIntValue(1));
            }

            orientation = _legendView()._getPlotAreaView()._getDefinition()._plotAreaOption.legend.orientation;
            if (orientation.HasValue)
            {
                return EnumHelpers._toNonNullEnum<Orientation>(orientation, (Orientation)ChartDataLoader.GetIntValue(1));
            }

            orientation = _legendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.orientation;
            if (orientation.HasValue)
            {
                return EnumHelpers._toNonNullEnum<Orientation>(orientation, (Orientation)ChartDataLoader.GetIntValue(1));
            }

            // With no orientation set anywhere, the legend list view's suggested orientation
            // decides.
            return (_legendView()._legendListView() as LegendPositionLayout)._suggestedOrientation();
        }
        public override void Init(ISize size)
        {
            // Only the measured results are cleared; `layoutedItems` stays until the next
            // `_measure` replaces it.
            itemBounds = null;
            contentSize = null;
        }
        public override ISize calcInnerContentSize()
        {
            return contentSize;
        }
        private double GetItemPadding()
        {
            return ChartDataLoader.GetDoubleValue(36);
        }
        public override IMeasureInfo _measure(IRenderSurface surface, ISize available)
        {
            // When either available dimension is not above the loaded threshold, every result is
            // reset to empty lists and a size built from loaded constants, so later layout places
            // nothing.
            if (available.width <= ChartDataLoader.GetDoubleValue(0) || available.height <= ChartDataLoader.GetDoubleValue(0))
            {
                contentSize = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                layoutedItems = new List<ILegendItemView>();
                itemBounds = new List<IRectangle>();
                return new MeasureResult(new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0)));
            }
            var sizes = new List<ISize>();
            var visibleItems = new List<ILegendItemView>();
            foreach (var item in _legendItemViews())
            {
                if (item._isVisible())
                {
                    ArrayExtensions.Push(visibleItems, new ILegendItemView[] { item });
                    // Each visible entry is measured against the same fixed square built from a
                    // loaded constant, not against the legend's available size.
                    ISize itemAvailable = new RegionSize(ChartDataLoader.GetDoubleValue(39), ChartDataLoader.GetDoubleValue(39));
                    IMeasureInfo measured = item._measure(surface, itemAvailable);
                    ArrayExtensions.Push(sizes, new ISize[] { measured.Size });
                }
            }

            layoutedItems = visibleItems;
            double maxWidth = ChartDataLoader.GetDoubleValue(0);
            double maxHeight = ChartDataLoader.GetDoubleValue(0);
            double totalWidth = ChartDataLoader.GetDoubleValue(0);
            foreach (var size in sizes)
            {
                maxWidth = MathHelper.larger(maxWidth, size.width);
                maxHeight = MathHelper.larger(maxHeight, size.height);
                totalWidth += size.width;
            }

            // A non-finite dimension cannot be split into gaps, so a concrete grid size is derived
            // from the entry sizes instead.
            if (!DoubleHelper.isFinite(available.width) || !DoubleHelper.isFinite(available.height))
            {
                if (_orientation() == Orientation.horizontal)
                {
                    double width = available.width;
                    if (width < totalWidth)
                    {
                        // Columns are as many of the widest entry as fit in the width, replaced by
                        // a loaded fallback when that count equals the loaded constant.
                        var columns = MathHelper.floor(width / maxWidth);
                        if (columns == ChartDataLoader.GetDoubleValue(0))
                        {
                            columns = ChartDataLoader.GetDoubleValue(1);
                        }

                        columns = MathHelper.smaller(columns, sizes.Count);
                        var rows = MathHelper.ceil(sizes.Count / columns);
                        // Recomputing columns from rows drops empty columns, e.g. 7 entries with
                        // room for 5 columns give ceil(7/5)=2 rows, then ceil(7/2)=4 columns, so a
                        // 4x2 grid rather than 5x2.
                        columns = MathHelper.ceil(sizes.Count / rows);
                        available = new RegionSize(columns * maxWidth, maxHeight * rows);
                    }
                    else
                    {
                        // When everything fits in one row, the width is the total entry width plus
                        // one padding per entry, capped at the available width, and the height
                        // gets one padding added.
                        available = new RegionSize(MathHelper.smaller(totalWidth + sizes.Count * GetItemPadding(), width), maxHeight + GetItemPadding());
                    }
                }
                else
                {
                    var height = available.height;
                    var rows = MathHelper.floor(height / maxHeight);
                    if (rows == ChartDataLoader.GetDoubleValue(0))
                    {
                        rows = ChartDataLoader.GetDoubleValue(1);
                    }

                    rows = MathHelper.smaller(rows, sizes.Count);
                    var columns = MathHelper.ceil(sizes.Count / rows);
                    // Mirrors the horizontal case with rows and columns swapped: rows first, then
                    // columns, then rows recomputed to drop empty rows.
                    rows = MathHelper.ceil(sizes.Count / columns);
                    available = new RegionSize(columns * maxWidth, maxHeight * rows);
                    // Padding is added only when the result is a single column holding every
                    // entry; the added height is capped at the available height.
                    if (columns == ChartDataLoader.GetDoubleValue(1) && rows == sizes.Count)
                    {
                        available.height = MathHelper.smaller(available.height + sizes.Count * GetItemPadding(), height);
                        available.width += GetItemPadding();
                    }
                }
            }

            contentSize = available.clone();
            itemBounds = LayoutItems(visibleItems, sizes, available);
            return new MeasureResult(available);
        }
        private List<IRectangle> LayoutInRow(List<IRectangle> bounds, ISize size, double totalWidth)
        {
            double height = size.height;
            // The leftover width is split evenly per entry, e.g. width 100, entries totalling 70
            // and 3 entries give a gap of 10 after each entry.
            double gap = (size.width - totalWidth) / bounds.Count;
            // The first entry starts at the gap divided by a loaded constant, not at the full gap.
            double left = gap / ChartDataLoader.GetDoubleValue(16);
            for (int index = 0; index < bounds.Count; index += 1)
            {
                var rect = ArrayExtensions.Get(bounds, index);
                PlaceItem(rect, left, ChartDataLoader.GetDoubleValue(0), rect.width, height);
                left += rect.width + gap;
            }

            return bounds;
        }
        private List<IRectangle> LayoutItems(List<ILegendItemView> items, List<ISize> sizes, ISize size)
        {
            var bounds = ArrayExtensions.Map<IRectangle, ISize>(sizes, itemSize => new Rectangle(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), itemSize.width, itemSize.height));
            double maxWidth = ChartDataLoader.GetDoubleValue(0);
            double maxHeight = ChartDataLoader.GetDoubleValue(0);
            double totalWidth = ChartDataLoader.GetDoubleValue(0);
            foreach (var itemSize in sizes)
            {
                maxWidth = MathHelper.larger(maxWidth, itemSize.width);
                maxHeight = MathHelper.larger(maxHeight, itemSize.height);
                totalWidth += itemSize.width;
            }

            // A single row is used whenever the full width holds every entry at its measured
            // width.
            if (size.width >= totalWidth)
            {
                return LayoutInRow(bounds, size, totalWidth);
            }

            var columns = CountFitting(size.width, maxWidth);
            // When no column fits but width remains, a single cell spanning the whole width is
            // used so entries are clamped rather than dropped.
            if (columns == ChartDataLoader.GetDoubleValue(0) && size.width > ChartDataLoader.GetDoubleValue(0))
            {
                columns = ChartDataLoader.GetDoubleValue(1);
                maxWidth = size.width;
            }

            var rows = CountFitting(size.height, maxHeight);
            if (rows == ChartDataLoader.GetDoubleValue(0) && size.height > ChartDataLoader.GetDoubleValue(0))
            {
                rows = ChartDataLoader.GetDoubleValue(1);
                maxHeight = size.height;
            }

            columns = MathHelper.smaller(columns, items.Count);
            // Both counts are capped so the grid has no empty rows or columns, e.g. 10 entries
            // with room for 4 columns and 5 rows give rows min(5, ceil(10/4))=3, then columns
            // min(ceil(10/3), 4)=4.
            rows = MathHelper.smaller(rows, MathHelper.ceil(items.Count / columns));
            columns = MathHelper.smaller(MathHelper.ceil(items.Count / rows), columns);
            // Leftover width and height are shared equally per column and per row; the first cell
            // is offset by the gap divided by a loaded constant.
            var horizontalGap = (size.width - columns * maxWidth) / columns;
            var verticalGap = (size.height - rows * maxHeight) / rows;
            var top = verticalGap / ChartDataLoader.GetDoubleValue(16);
            for (int row = 0; row < rows; row += 1)
            {
                var left = horizontalGap / ChartDataLoader.GetDoubleValue(16);
                for (var column = 0; column < columns; column += 1)
                {
                    // The last row may be partly filled, so placement stops once the row-major
                    // index passes the last entry.
                    if (row * columns + column >= items.Count)
                    {
                        break;
                    }

                    var rect = ArrayExtensions.Get(bounds, row * columns + column);
                    PlaceItem(rect, left, top, maxWidth, maxHeight);
                    left += maxWidth + horizontalGap;
                }

                top += maxHeight + verticalGap;
            }

            // Entries beyond rows times columns get no rectangle; the list is cut so it holds only
            // the placed ones, and `LayoutChildren` trims the entries to match.
            ArrayExtensions.setLength<IRectangle>(bounds, (int)MathHelper.smaller(rows * columns, items.Count));
            return bounds;
        }
        private double CountFitting(double available, double itemSize)
        {
            double count = available / itemSize;
            // A quotient within a loaded tolerance below its ceiling is rounded up, so a float
            // result like 2.9999999 counts as 3 cells instead of 2 when the difference is under
            // the tolerance.
            if (MathHelper.abs(MathHelper.ceil(count) - count) < ChartDataLoader.GetDoubleValue(52))
            {
                return MathHelper.ceil(count);
            }
            else
            {
                return MathHelper.floor(count);
            }
        }
        private void PlaceItem(IRectangle rect, double left, double top, double maxWidth, double maxHeight)
        {
            rect.Left = left;
            // The top is offset by the unused cell height divided by a loaded constant, computed
            // from the entry's height before clamping.
            rect.Top = top + (maxHeight - rect.height) / ChartDataLoader.GetDoubleValue(16);
            // Entries larger than their cell are shrunk to the cell size; smaller ones keep their
            // measured size.
            if (rect.width > maxWidth)
            {
                rect.width = maxWidth;
            }

            if (rect.height > maxHeight)
            {
                rect.height = maxHeight;
            }
        }
        protected override void LayoutChildren(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            // Without bounds from `_measure`, such as right after `Init`, nothing is laid out.
            if ((itemBounds == null))
            {
                return;
            }

            var left = bounds.Left;
            double top = bounds.Top;
            var items = layoutedItems;
            // `items` and `layoutedItems` are the same list, so this trim also limits the loop to
            // entries that have a rectangle.
            ArrayExtensions.setLength<ILegendItemView>(layoutedItems, itemBounds.Count);
            for (int index = 0; index < items.Count; index += 1)
            {
                var item = ArrayExtensions.Get(items, index);
                var rect = ArrayExtensions.Get(itemBounds, index);
                // The stored rectangles are changed in place from legend-relative to absolute
                // positions by adding the bounds' origin.
                rect.Left += left;
                rect.Top += top;
                item._layout(surface, rect, state);
            }
        }
        protected override void DrawOverlay(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            // The base overlay is drawn only after `_measure` has produced bounds.
            if ((itemBounds == null))
            {
                return;
            }

            base.DrawOverlay(surface, bounds, state);
        }
    }
}
