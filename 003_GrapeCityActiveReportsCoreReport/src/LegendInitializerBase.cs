/*
 * Holds a legend and its descriptor list for the initializers derived from it. Init runs the
 * subclass's Prepare and then its Populate against one plot view. The symbol, color iterator and
 * value color provider helpers all read the plot definition of the descriptor at index
 * ChartDataLoader.GetIntValue(0), so the list must hold that entry. ApplyLegendAdopter passes the
 * plot view and legend to the legend's adopter when one is set.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class LegendInitializerBase<TLegend, TDescriptor> : ILegendInitializer where TLegend : IOverlayLegend where TDescriptor : ILegendDescriptor
    {
        protected readonly TLegend legend;
        protected readonly List<TDescriptor> definitions;
        protected abstract void Prepare(IPlotView2 plotView);
        protected abstract void Populate(IPlotView2 plotView);

        public LegendInitializerBase(TLegend legend, List<TDescriptor> definitions)
        {
            this.legend = legend;
            this.definitions = definitions;
        }

        /// <summary>
        /// Prepare always runs before Populate, so bounds or other state that Prepare writes on the
        /// legend are in place when Populate reads them.
        /// </summary>
        public void Init(IPlotView2 plotView)
        {
            Prepare(plotView);
            Populate(plotView);
        }

        protected ILegendSymbol BuildLegendSymbol()
        {
            return ArrayExtensions.Get<TDescriptor>(definitions, ChartDataLoader.GetIntValue(0))._getPlotDefinition()._legendSymbolViewBuilder._buildLegendSymbolView(ArrayExtensions.Get<TDescriptor>(definitions, ChartDataLoader.GetIntValue(0))._getPlotDefinition());
        }

        protected void ApplyLegendAdopter(IPlotView2 plotView)
        {
            TLegend current = legend;
            // A legend with no adopter is left as it is.
            if (current._getLegendAdopter() != null)
            {
                current = legend;
                current._getLegendAdopter()._apply(plotView, (ILegend) legend);
            }
        }

        protected IColorIterator GetColorIterator(IPlotView2 plotView)
        {
            // The plot definition's own color iterator takes precedence, and the plot view's
            // iterator is used only when that one is null.
            IColorIterator iterator = ArrayExtensions.Get<TDescriptor>(definitions, ChartDataLoader.GetIntValue(0))._getPlotDefinition()._getColorIterator();
            if (iterator == null)
            {
                iterator = plotView._colorIterator;
            }

            return iterator;
        }

        protected IValueColorProvider GetValueColorProvider()
        {
            return ArrayExtensions.Get<TDescriptor>(definitions, ChartDataLoader.GetIntValue(0))._getPlotDefinition()._valueColorProvider;
        }
    }
}
