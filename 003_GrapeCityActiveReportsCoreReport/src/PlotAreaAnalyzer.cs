/*
 * Places plot areas on a grid inside a given rectangle. _analyse finds the highest row and column
 * index the areas use, turns them into counts, gets each column width and row height from
 * _analyseSpan, then sets each area's rectangle from the spans before its indices. _analyseSpan
 * mixes fixed Number sizes with weighted shares of the remaining space, and _hasAutoSpan decides
 * whether index 0 must be one of those shares.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PlotAreaAnalyzer
    {
        private readonly IPlotAreaLayout _layoutOption;
        public PlotAreaAnalyzer(IPlotAreaLayout dvtPlotAreaOption)
        {
            _layoutOption = dvtPlotAreaOption;
        }

        protected IPlotAreaLayout _getLayoutOption()
        {
            return _layoutOption;
        }

        public void _analyse(List<IPlotView2> areas, IRectangle columnRowArea)
        {
            // The starting values come from ChartDataLoader; while one is NaN the next area's
            // index replaces it, otherwise the larger value is kept.
            double rowCount = ChartDataLoader.GetDoubleValue(2);
            double columnCount = ChartDataLoader.GetDoubleValue(2);
            foreach (var area in areas)
            {
                var option = area._getDefinition()._plotAreaOption;
                {
                    var column = option.column;
                    // An area with no column or row set is placed at index 0.
                    double columnIndex = column != null ? column.Value : 0;
                    var row = option.row;
                    double rowIndex = row != null ? row.Value : 0;
                    columnCount = double.IsNaN(columnCount) ? columnIndex : Math.Max(columnCount, columnIndex);
                    rowCount = double.IsNaN(rowCount) ? rowIndex : Math.Max(rowCount, rowIndex);
                }
            }

            // If either count is still NaN, no rectangle is set.
            if (double.IsNaN(rowCount) || double.IsNaN(columnCount))
                return;

            // Indices are zero-based, so a highest index of 2 means 3 rows.
            rowCount += 1;
            columnCount += 1;

            var columnWidths = _analyseSpan(columnRowArea.width, columnCount, _layoutOption.columnWidths);
            var rowHeights = _analyseSpan(columnRowArea.height, rowCount, _layoutOption.rowHeights);

            foreach (var area in areas)
            {
                var option = area._getDefinition()._plotAreaOption;
                double rowIndex;
                {
                    var row = option.row;
                    rowIndex = row != null ? row.Value : 0;
                }
                double columnIndex;
                {
                    var column = option.column;
                    columnIndex = column != null ? column.Value : 0;
                }

                // Offset is the sum of spans before the index, e.g. widths [100, 300, 200] and
                // column 2 give a left offset of 400.
                double leftOffset = 0;
                for (var i = 0; i < columnWidths.Count; i++)
                {
                    var value = columnWidths[i];
                    leftOffset += i < columnIndex ? value : 0;
                }

                double topOffset = 0;
                for (var i = 0; i < rowHeights.Count; i++)
                {
                    var value = rowHeights[i];
                    topOffset += i < rowIndex ? value : 0;
                }

                area._setRectangle(new Rectangle(
                    columnRowArea.Left + leftOffset,
                    columnRowArea.Top + topOffset,
                    ArrayExtensions.Get(columnWidths, (double?)option.column),
                    ArrayExtensions.Get(rowHeights, (double?)option.row)));
            }
        }

        private List<double> _analyseSpan(double dimension, double count, List<Dimension> specifiedValues)
        {
            var spans = new List<double>();
            // A single row or column takes the whole dimension, whatever the specified values.
            if (count == 1)
            {
                spans.Add(dimension);
                return spans;
            }

            double specifiedSpanSum = 0;
            double spanBlankCount = 0;
            var hasAutoSpan = _hasAutoSpan(specifiedValues);
            for (var i = 0; i < count; i += 1)
            {
                // Entries beyond the specified list count as a blank share of weight 1.
                Dimension? autoValue = null;
                if (i >= 0 && i < specifiedValues.Count)
                    autoValue = specifiedValues[i];
                // When every specified entry is a Number, index 0 becomes a blank share whatever
                // its value, so at least one slot takes up the leftover space.
                if (!hasAutoSpan && i == 0)
                {
                    spans.Add(0);
                    spanBlankCount += 1;
                    continue;
                }

                if (autoValue == null)
                {
                    spans.Add(0);
                    spanBlankCount += 1;
                    continue;
                }

                switch (autoValue.type)
                {
                    case GrapeCity.DataVisualization.Options.ValueOptionType.Number:
                        spans.Add((double)autoValue.value);
                        specifiedSpanSum += (double)autoValue.value;
                        break;
                    // FRATIO entries add their value as a weight to the blank count, sized in the
                    // second pass.
                    case GrapeCity.DataVisualization.Options.ValueOptionType.FRATIO:
                        spans.Add(0);
                        spanBlankCount += (double)autoValue.value;
                        break;
                }
            }

            // Leftover space per unit of weight, e.g. dimension 600, count 3, specified [Number
            // 100, FRATIO 2]: fixed sum 100, weights 2 + 1 = 3, unit 500 / 3 ≈ 166.67, giving
            // spans 100, 333.33, 166.67.
            var autoSpan = (dimension - specifiedSpanSum) / spanBlankCount;
            for (var i = 0; i < count; i += 1)
            {
                Dimension? autoValue = null;
                if (i >= 0 && i < specifiedValues.Count)
                    autoValue = specifiedValues[i];

                // The second pass repeats the first pass's choices, now writing the final size
                // into each slot.
                if (!hasAutoSpan && i == 0)
                {
                    ArrayExtensions.Set(spans, i, autoSpan);
                    continue;
                }

                if (autoValue == null)
                {
                    ArrayExtensions.Set(spans, i, autoSpan);
                    continue;
                }

                switch (autoValue.type)
                {
                    case GrapeCity.DataVisualization.Options.ValueOptionType.Number:
                        ArrayExtensions.Set(spans, i, (double)autoValue.value);
                        break;
                    default:
                        // Any non-Number entry gets the unit share times its weight.
                        ArrayExtensions.Set(spans, i, autoSpan * (double)autoValue.value);
                        break;
                }
            }

            return spans;
        }

        /// <summary>
        /// False only for a non-empty list whose entries are all Number; an empty list gives true.
        /// </summary>
        private bool _hasAutoSpan(List<Dimension> specifiedValues)
        {
            var numberSpanCount = 0;
            foreach (var span in specifiedValues)
            {
                if (span.type == GrapeCity.DataVisualization.Options.ValueOptionType.Number)
                    numberSpanCount += 1;
            }
            return !(numberSpanCount == specifiedValues.Count && specifiedValues.Count >= 1);
        }
    }
}
