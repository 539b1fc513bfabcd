/*
 * Decides how a stock series is split into slices for a reference line and which slices the line
 * applies to. ReferenceLinePlugin wraps a ReferenceLineOption, or a matching ConditionOption, in a
 * ReferenceLineViewFactory for OHLC or HiLo owners, and that factory creates this view only for an
 * IBarPointView plot. The overrides supply the steps: SliceSeries groups the points with
 * OhlcPointGrouper, MatchesDetailKey and MatchesValueField filter the slices, and
 * ExtractSeriesData pulls each slice's trendline data. Each override reads the option afresh from
 * the overlay definition, so nothing is cached between calls.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Reference line view for stock series.
    /// </summary>
    internal class ReferenceLineOverlayView : CartesianReferenceLineOverlayView
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="environment"></param>
        /// <param name="builder"></param>
        public ReferenceLineOverlayView(ICartesianPlotView environment, IReferenceLineOverlayDefinition builder)
            : base(environment, builder)
        {
        }

        /// <summary>
        /// Checks the stroke and legend text of the reference line option.
        /// </summary>
        /// <returns></returns>
        protected override bool ShouldInitializeItemStyles()
        {
            // The stroke check comes first, so an option with a stroke takes that branch even when
            // it also has legend text; only an option with no stroke and non-null legend text
            // reaches the last return.
            ReferenceLineOption option = _referenceLineOverlayDefinition()._getReferenceLineOverlayOption();
            if (option.style != null && option.style.stroke != null)
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            if (option.legendText == null)
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            return ChartDataLoader.GetIntValue(1) != 0;
        }

        /// <summary>
        /// Slices the stock points of the group into series slices.
        /// </summary>
        /// <param name="chartGroup"></param>
        /// <returns></returns>
        protected override List<SeriesSlice> SliceSeries(GroupView chartGroup)
        {
            // The last argument tells the grouper whether the option has no value set, and the
            // detail level is cast from a loader value.
            return ArrayExtensions.asArray<SeriesSlice>(new OhlcPointGrouper()._slice(chartGroup._getCartesianGroupView(), (DetailLevel)ChartDataLoader.GetIntValue(0), _referenceLineOverlayDefinition()._getReferenceLineOverlayOption().value == null));
        }

        /// <summary>
        /// Extracts the data of a series slice for its value field.
        /// </summary>
        /// <param name="dataPoint"></param>
        /// <returns></returns>
        protected override ITrendlineData ExtractSeriesData(SeriesSlice dataPoint)
        {
            // Data is taken for the slice's own value field, so each slice yields the data of one
            // field.
            return TrendlinePointExtractor.extract(Owner, dataPoint, dataPoint._valueField());
        }

        /// <summary>
        /// Every slice is included.
        /// </summary>
        /// <param name="dataPoint"></param>
        /// <returns></returns>
        protected override bool MatchesDetailKey(SeriesSlice dataPoint)
        {
            // The result ignores the slice, so every slice gets the same answer.
            return ChartDataLoader.GetIntValue(1) != 0;
        }

        /// <summary>
        /// Checks whether the value field of the slice is covered by the reference line.
        /// </summary>
        /// <param name="dataPoint"></param>
        /// <param name="encoding"></param>
        /// <returns></returns>
        protected override bool MatchesValueField(SeriesSlice dataPoint, IValueEncoding encoding)
        {
            string valueField = dataPoint._valueField();
            ReferenceLineOption option = _referenceLineOverlayDefinition()._getReferenceLineOverlayOption();
            // A slice without a value field returns before any field list is consulted.
            if (valueField == null)
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            // With no explicit field list, the name is first tested against the pattern, then
            // looked up among the Y fields the stock encoding defines.
            if (option.@field == null)
            {
                if (IsPatternMatch(valueField))
                {
                    return ChartDataLoader.GetIntValue(1) != 0;
                }
                IStockFieldDefinitions fields = encoding as IStockFieldDefinitions;
                // indexOf gives a position, or a negative number when the name is absent; the
                // comparison turns that test into 1 or 0 before matching it against the loader
                // value.
                return (ArrayExtensions.indexOf<string>(_getYFields(fields), valueField) < ChartDataLoader.GetIntValue(0) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
            }
            // Same test, but against the field list given on the option.
            return (ArrayExtensions.indexOf<string>(option.@field, valueField) < ChartDataLoader.GetIntValue(0) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
        }

        private bool IsPatternMatch(string field)
        {
            // The matcher is built anew on each call with an empty second argument.
            if (new PatternMatcher(TextResources.DecodeText("", 59086), "").test(field))
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        /// <summary>
        /// Names are added in high, low, open, close order, each only when its field definition is
        /// non-null; an encoding with none of them yields an empty list.
        /// </summary>
        private List<string> _getYFields(IStockFieldDefinitions dataPoint)
        {
            List<string> results = new List<string>();
            if (dataPoint._highFieldDefinition != null)
            {
                // The array is sized and indexed by loader values, and its decoded name is pushed
                // into the results.
                string[] high = new string[ChartDataLoader.GetIntValue(1)];
                high[ChartDataLoader.GetIntValue(0)] = TextResources.DecodeText("", 59640);
                ArrayExtensions.Push<string>(results, high);
            }
            if (dataPoint._lowFieldDefinition != null)
            {
                string[] low = new string[ChartDataLoader.GetIntValue(1)];
                low[ChartDataLoader.GetIntValue(0)] = TextResources.DecodeText("", 60449);
                ArrayExtensions.Push<string>(results, low);
            }
            if (dataPoint._openFieldDefinition != null)
            {
                string[] open = new string[ChartDataLoader.GetIntValue(1)];
                open[ChartDataLoader.GetIntValue(0)] = TextResources.DecodeText("", 59366);
                ArrayExtensions.Push<string>(results, open);
            }
            if (dataPoint._closeFieldDefinition != null)
            {
                string[] close = new string[ChartDataLoader.GetIntValue(1)];
                close[ChartDataLoader.GetIntValue(0)] = TextResources.DecodeText("", 60846);
                ArrayExtensions.Push<string>(results, close);
            }
            return results;
        }
    }
}
