/*
 * Gives fallback colors, drawn from a color iterator, to parallel series that have neither an
 * explicit color nor a gradient color scale. Series with an aggregated value encoding share colors
 * through a cache keyed by detail key plus value identifier. Other uncolored series each take the
 * next iterator color.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SeriesColorAssigner
    {
        /// <summary>
        /// The cache lives per instance, so color sharing spans only the plot views passed to this
        /// assigner.
        /// </summary>
        private readonly IValueStore<string, IColor> colorCache;
        private readonly IColorIterator colorIterator;

        public SeriesColorAssigner(IColorIterator iterator)
        {
            colorCache = new IValueStore<string, IColor>();
            colorIterator = iterator;
        }

        public void AssignSeriesColors(List<IPlotViewBase> plotViews)
        {
            foreach (var plotView in plotViews)
            {
                if (plotView as IParallelPlotView != null)
                {
                    var seriesViews = ((IParallelPlotView)plotView)._getParallelSeriesViews();

                    for (var seriesIndex = ChartDataLoader.GetIntValue(0); seriesIndex < seriesViews.Length; seriesIndex += ChartDataLoader.GetIntValue(1))
                    {
                        var par = seriesViews[seriesIndex];
                        var parallelSeriesDataModel = par._getParallelSeriesDataModel();

                        // Series that already have a color, or a gradient scale set by the linear
                        // color legend, are left unchanged.
                        if (par.color == null && parallelSeriesDataModel._getGradientColorScale() == null)
                        {
                            var valDef = parallelSeriesDataModel._getValueDefinition();

                            if (valDef is IAggregatedValueEncoding)
                            {
                                var detVal = parallelSeriesDataModel._getDetailValue();

                                // The key is null when the detail value or its key is null. Two
                                // series with the same detail key and identifier hit one cache
                                // entry and get the same color, while a new combination advances
                                // the iterator once and caches the result.
                                string index = detVal == null || detVal._key() == null ? null : detVal._key() + (AggregateValue)valDef._getIdentifier();
                                var color = colorCache._get(index);

                                if (color == null)
                                {
                                    color = NextColor();
                                    colorCache._set(index, color);
                                }

                                par.color = color;
                            }
                            else
                            {
                                par.color = NextColor();
                            }
                        }
                    }
                }
            }
        }

        private IColor NextColor()
        {
            return colorIterator.Next(ChartDataLoader.GetIntValue(1) != 0);
        }
    }
}
