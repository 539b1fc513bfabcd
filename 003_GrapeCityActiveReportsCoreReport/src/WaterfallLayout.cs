/*
 * Computes the start and end values of waterfall bars. AccumulateDisplayValues keeps a separate
 * running total along each series. AccumulateSeriesValues instead totals values per x index across
 * all series with WaterfallAccumulator, then shifts each point by the totals of every lower x
 * index. The stacking step is empty, and buildPlotLayout returns this layout only for
 * IWaterfallPlotView plots and null for others.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class WaterfallLayout : ChartPlotBase2, IPlotLayoutBuilder, IInterfaceQuery
    {
        protected override void AccumulateDisplayValues(List<ICartesianSeriesView> seriesViews, string valueKey, string groupKey)
        {
            foreach (ICartesianSeriesView series in seriesViews)
            {
                // total stays null until the first point, so the first point of each series gets a
                // null previous display value.
                double? total = null;
                foreach (ICartesianPointView point in series._filterPointViews())
                {
                    double? value = point._value();
                    // A point whose waterfall type equals the text returned by
                    // TextResources.DecodeText clears the total. It then gets a null previous
                    // value, and its display value restarts from GetDoubleValue(0) plus its own
                    // value.
                    if (point._getWaterfallPointType() == TextResources.DecodeText("", 59540)) total = null;
                    point._setPreviousDisplayValue(total);
                    if (total.HasValue == false) { total = ChartDataLoader.GetDoubleValue(0); }
                    // A null point value adds GetDoubleValue(0), so the total never becomes null
                    // once started.
                    total = total.Value + (value.HasValue == false ? ChartDataLoader.GetDoubleValue(0) : value.Value);
                    point._setDisplayValue(total);
                }
            }
        }

        /// <summary>
        /// The accumulator pass must run first, because each point's shift needs the finished
        /// totals of every category. The second pass reads back each point's previous and current
        /// display values and adds that shift to both.
        /// </summary>
        protected override void AccumulateSeriesValues(List<ICartesianSeriesView> seriesViews, string valueKey, string groupKey)
        {
            WaterfallAccumulator accumulator = new WaterfallAccumulator();
            // values holds one slot per series, addressed by the index that forEach passes to
            // AccumulatePoint.
            accumulator.values = ArrayExtensions.initialize<double?>(new List<double?>(), seriesViews.Count);
            accumulator.runningTotals = new IValueStore<double?, double?>();
            ArrayExtensions.forEach<ICartesianSeriesView>(seriesViews, new System.Action<ICartesianSeriesView, int>(accumulator.AccumulatePoint));
            foreach (ICartesianSeriesView series in seriesViews)
            {
                foreach (ICartesianPointView point in series._filterPointViews())
                {
                    double? xIndex = point._getXValueIndex();
                    double? current = null;
                    double? previous = null;
                    IPreviousValue displayValue = point._getDisplayValue();
                    if (displayValue != null)
                    {
                        previous = displayValue.previous;
                        if (previous.HasValue == false) { previous = ChartDataLoader.GetDoubleValue(0); }
                        current = displayValue.value;
                    }
                    double shift = ChartDataLoader.GetDoubleValue(0);
                    if (xIndex.HasValue)
                    {
                        // Sums runningTotals over every index below the point's x index, stepping
                        // down by GetDoubleValue(1). Indices with no total are skipped, and a
                        // point without an x index gets no shift.
                        for (double index = xIndex.Value - ChartDataLoader.GetDoubleValue(1); index >= ChartDataLoader.GetDoubleValue(0); index -= ChartDataLoader.GetDoubleValue(1))
                        {
                            double? categoryTotal = accumulator.runningTotals._get(index);
                            if (categoryTotal.HasValue) shift += categoryTotal.Value;
                        }
                    }
                    // A missing previous or current value is replaced by GetDoubleValue(0) before
                    // shifting, so every point ends with both values set.
                    previous = (previous.HasValue == false ? ChartDataLoader.GetDoubleValue(0) : previous.Value) + shift;
                    current = (current.HasValue == false ? ChartDataLoader.GetDoubleValue(0) : current.Value) + shift;
                    point._setPreviousDisplayValue(previous);
                    point._setDisplayValue(current);
                }
            }
        }

        /// <summary>
        /// Empty, so this layout computes no stacked values.
        /// </summary>
        protected override void ComputeStackedValues(List<ICartesianSeriesView> seriesViews, string valueKey, string groupKey)
        {
        }

        public override IPlotLayout buildPlotLayout(ICartesianPlotView plotView, List<IPluginConfig> plugins) { if (plotView is IWaterfallPlotView == false) return null; return this; }

        /// <summary>
        /// Keeps per-series sums in values and per-x-index sums in runningTotals across the
        /// AccumulatePoint calls made for all series, so later series build on earlier ones.
        /// </summary>
        private sealed class WaterfallAccumulator
        {
            public List<double?> values;
            public IValueStore<double?, double?> runningTotals;

            internal void AccumulatePoint(ICartesianSeriesView series, int seriesIndex)
            {
                foreach (ICartesianPointView point in series._filterPointViews())
                {
                    double? xIndex = point._getXValueIndex();
                    double? value = point._value();
                    // A null value counts as GetDoubleValue(0) in both the series and the category
                    // totals.
                    if (value.HasValue == false) { value = ChartDataLoader.GetDoubleValue(0); }
                    double? seriesTotal = ArrayExtensions.Get<double?>(values, seriesIndex);
                    if (seriesTotal.HasValue == false)
                    {
                        ArrayExtensions.Set<double?>(values, seriesIndex, value);
                    }
                    else
                    {
                        seriesTotal = ArrayExtensions.Get<double?>(values, seriesIndex);
                        ArrayExtensions.Set<double?>(values, seriesIndex, seriesTotal.Value + value.Value);
                    }
                    // Series stack in order within a category: a point after the first at its x
                    // index takes the category's prior total as its previous value. Every point's
                    // display value is the category total including itself.
                    double? categoryTotal = runningTotals._get(xIndex);
                    if (categoryTotal.HasValue) { point._setPreviousDisplayValue(categoryTotal); }
                    if (categoryTotal.HasValue == false) { runningTotals._set(xIndex, value); }
                    else runningTotals._set(xIndex, categoryTotal.Value + value.Value);
                    point._setDisplayValue(runningTotals._get(xIndex));
                }
            }
        }
    }
}
