/*
 * Builds range legend items for a chart by taking the lowest and highest aggregate value of the
 * first field binding across the legend's data points, cutting that span into bins, and filing
 * each point under the key of the bin that holds its value. CreateBins picks the bins from the
 * legend option's explicit ranges if there are any, else from the steps of a bin field definition,
 * else from the ticks of a linear scale over the span. Prepare must run before Populate, because
 * Populate sizes, sorts and colours the items that Prepare pushed onto the legend.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Within this class only the first binding in definitions is read, for the value, the plot
    /// filter, the bin source and the label format.
    /// </summary>
    internal class RangeLegendBuilder2 : LegendBuilderBase2<LegendModel2, DataFieldBinding, RangeLegendItem>
    {
        public RangeLegendBuilder2(LegendModel2 model, List<DataFieldBinding> fieldDefinitions)
            : base(model, fieldDefinitions)
        {
        }

        /// <summary>
        /// Callers treat a null or NaN result as a point with no value and skip it.
        /// </summary>
        private double? GetValue(IChartPointView point, DataFieldBinding f)
        {
            return (double?)point._getAggregateValue(f._getFieldDefinition()._dataField, f._aggregate);
        }

        protected override void Prepare(IPlotView2 renderer)
        {
            PluginCollection labels = null;
            var groups = new List<IChartPointView>();
            DataFieldBinding fieldDefinition = null;
            IPlotDefinition2 plotDefinition = null;
            var plugins = renderer._getDefinition()._plotAreaOption.plugins;
            double? max = null;
            double? min = null;
            List<RangeLegendItem> bins;

            labels = renderer._getDefinition()._pluginCollection;

            fieldDefinition = definitions.Get(0);
            plotDefinition = fieldDefinition._getPlotDefinition();

            groups = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()
                ._dataPointsPolicy(legend, plugins, labels)
                ._getPointViews(renderer, legend);

            // First pass finds min and max only over points whose plot definition matches the
            // first binding's plot; a NaN already held in max or min is replaced by the next real
            // value.
            foreach (var point in groups)
            {
                if (point._getPlotView()._getDefinition() == plotDefinition)
                {
                    var v = GetValue(point, fieldDefinition);
                    if (v != null && !DoubleHelper.isNaN(v))
                    {
                        if (max == null || DoubleHelper.isNaN(max) || max < v)
                        {
                            max = v;
                        }

                        if (min == null || DoubleHelper.isNaN(min) || min > v)
                        {
                            min = v;
                        }
                    }
                }
            }

            // If no point gave a value, max and min stay null, CreateBins returns an empty list
            // and no items are added.
            bins = CreateBins(max, min);

            // This second pass does not check the plot definition, so any point whose value falls
            // inside a bin is filed there.
            foreach (var point in groups)
            {
                var v = GetValue(point, fieldDefinition);
                if (v != null && !DoubleHelper.isNaN(v))
                {
                    for (int i = 0; i < bins.Count; i++)
                    {
                        var bin = bins[i];
                        // Each bin includes its start and excludes its end, except the last, which
                        // also includes its end so the maximum is placed. With bins 0-10 and
                        // 10-20, the values 10 and 20 both go to the second bin.
                        if (bin.start <= v && (i == bins.Count - 1 ? v <= bin.end : v < bin.end))
                        {
                            var pointKey = bin._dataPointKey();
                            var pointsMap = legend._dataPointKeysMap._get(pointKey);
                            if (pointsMap == null)
                            {
                                pointsMap = new List<IChartPointView>();
                                legend._dataPointKeysMap._set(pointKey, pointsMap);
                            }
                            pointsMap.Push(point);
                            // Stopping at the first match files each point under one bin only.
                            break;
                        }
                    }
                }
            }

            legend.__items.Push(bins.toArray());
        }

        protected override void Populate(IPlotView2 renderer)
        {
            // Sizes are set before SortItems, so they follow the order in which the bins were
            // created, not the sorted order.
            if (LegendTypeChecker._isType(legend, LegendType.Size))
            {
                _applySize();
            }

            SortItems();

            if (LegendTypeChecker._isType(legend, LegendType.Color))
            {
                UpdateColors(renderer);
            }
            ApplyLegendAdopter(renderer);
        }

        /// <summary>
        /// A null min or max yields no bins; otherwise both are unwrapped with 0 as the fallback
        /// before a strategy is chosen.
        /// </summary>
        private List<RangeLegendItem> CreateBins(double? mx, double? mn)
        {
            var r = legend._getOption();
            if (mx == null || mn == null)
            {
                return new List<RangeLegendItem>();
            }
            var max = EnumHelpers._toNonNullNumber(mx, 0);
            var min = EnumHelpers._toNonNullNumber(mn, 0);
            if (r != null && r.ranges != null && r.ranges.Count > 0)
            {
                return CreateRangeBins(min, max, r.ranges);
            }
            var f = definitions.Get(0);
            if (f is IBinFieldDefinition)
            {
                var steps = ((IBinFieldDefinition)f)._getBinFieldDefinition().binDataField().toSteps(min, max);
                return CreateStepBins(min, max, steps);
            }
            else
            {
                return CreateTickBins(min, max);
            }
        }

        /// <summary>
        /// Bounded ranges are sorted by their upper limit, and ranges with no upper limit go last.
        /// Each bounded range ends at its own limit and starts where the previous bin ended, and
        /// the first one starts at the data minimum. An open range closes at the data maximum, and
        /// any span still left gets an untitled bin. With data 5 to 50 and ranges "Low" up to 10
        /// and "Mid" up to 30, the bins are Low 5-10, Mid 10-30 and an untitled 30-50. A bounded
        /// limit above the data maximum is kept as the bin's end.
        /// </summary>
        private List<RangeLegendItem> CreateRangeBins(double mn, double mx, List<IRangeOption> r)
        {
            var output = new List<RangeLegendItem>();
            var ranges = ArrayExtensions.Sort(new List<IRangeOption>().concat(r), new Comparison<IRangeOption>((a, b) =>
            {
                if (a.to == null)
                {
                    return 1;
                }
                if (b.to == null)
                {
                    return -1;
                }
                if (a.to > b.to)
                {
                    return 1;
                }
                if (a.to < b.to)
                {
                    return -1;
                }
                return 0;
            }));
            var min = mn;
            // The expression index = index + 1 numbers the bins 1, 2, 3 and so on.
            var index = 0.0;
            foreach (var range in ranges)
            {
                if (range.to == null)
                {
                    if (min < mx)
                    {
                        output.Push(CreateItem(range.title, min, mx, index = index + 1));
                        min = mx;
                    }
                    else
                    {
                        // If min has already reached max, an open range adds a bin only when none
                        // exists yet. For example, if all values are 7, this gives a single 7-7
                        // bin.
                        if (output.Count != 0)
                        {
                            break;
                        }
                        output.Push(CreateItem(range.title, min, mx, index = index + 1));
                        min = mx;
                    }
                    continue;
                }

                // Ranges that end at or below the data minimum are skipped.
                if (range.to <= mn || min > mx)
                {
                    continue;
                }

                output.Push(CreateItem(range.title, min, (double)range.to, index = index + 1));
                min = (double)range.to;
            }

            if (min < mx)
            {
                output.Push(CreateItem(null, min, mx, index = index + 1));
            }

            return output;
        }

        /// <summary>
        /// The first bin starts at the smaller of the data minimum and the first step. Steps that
        /// are not above the current start are skipped, and any gap between the last step and the
        /// maximum becomes a final bin. With data 3 to 25 and steps 0, 10 and 20, the bins are
        /// 0-10, 10-20 and 20-25.
        /// </summary>
        private List<RangeLegendItem> CreateStepBins(double mn, double mx, List<double> st)
        {
            var output = new List<RangeLegendItem>();
            var min = MathHelper.smaller(mn, st.Get(0));
            var index = 0.0;

            foreach (var step in st)
            {
                if (step > min)
                {
                    output.Push(CreateItem(null, min, step, index = index + 1));
                    min = step;
                }
            }
            if (min < mx)
            {
                output.Push(CreateItem(null, min, mx, index = index + 1));
            }
            return output;
        }

        /// <summary>
        /// Consecutive ticks form the bins. A single tick gives one zero-width bin, and no ticks
        /// give no bins.
        /// </summary>
        private List<RangeLegendItem> CreateTickBins(double mn, double mx)
        {
            var starts = new LinearScale2(mn, mx, 40)._ticks();
            var output = new List<RangeLegendItem>();
            var index = 0.0;

            if (starts.Count > 0)
            {
                var start = starts.Get(0);
                if (starts.Count > 1)
                {
                    for (var i = 1; i < starts.Count; i++)
                    {
                        var next = starts.Get(i);
                        output.Push(CreateItem(null, start, next, index = index + 1));
                        start = next;
                    }
                }
                else
                {
                    output.Push(CreateItem(null, start, start, index = index + 1));
                }
            }

            return output;
        }

        /// <summary>
        /// An untitled bin is labelled "start - end", using the first binding's field format
        /// through the string formatter when one is found, otherwise through ValueFormatter2.
        /// </summary>
        private RangeLegendItem CreateItem(string na, double mi, double ma, double i)
        {
            var f = definitions.Get(0);
            var format = StringFormatBuilders._defaultBuildInstringFormatBuilders()
                ._stringFormating(null, definitions.Get(0)._pluginCollection);

            if (na == null)
            {
                if (format != null)
                {
                    na = format.format(f._getFieldDefinition()._format, (AggregateValue)mi, null)
                        + " - "
                        + format.format(f._getFieldDefinition()._format, (AggregateValue)ma, null);
                }
                else
                {
                    na = ValueFormatter2.toString(mi) + " - " + ValueFormatter2.toString(ma);
                }
            }

            var x = new RangeLegendItem(legend, na, mi, ma, i, format);
            x._setSymbol(BuildLegendSymbol());
            return x;
        }

        /// <summary>
        /// Items get sizes 1 to n by their position in the list.
        /// </summary>
        public void _applySize()
        {
            var items = legend.__items;
            for (var i = 0; i < items.Count; i++)
            {
                items.Get(i).Size = i + 1;
            }
        }

        /// <summary>
        /// Each item takes the next colour from the plot's colour iterator in the current item
        /// order, so sorting first changes which bin gets which colour.
        /// </summary>
        private void UpdateColors(IPlotView2 a)
        {
            foreach (var item in legend.__items)
            {
                item._updateColor(NextColor(a));
            }
        }

        private IColor NextColor(IPlotView2 a)
        {
            return GetColorIterator(a).Next(true);
        }
    }
}
