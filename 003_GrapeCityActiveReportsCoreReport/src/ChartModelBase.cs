/*
 * Holds a chart definition together with its plot and axis options and exposes what the chart
 * needs from it: the plugins, image provider and color and symbol providers, which are read
 * through from the definition on every call. Derived classes supply the data schemas, chart
 * config, plot area option and legend policy. Layout definitions are built lazily on the first
 * traversal by the shared builder, which receives this model cast to IChartModel, so a derived
 * class must implement IChartModel or that cast throws.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The model of a chart's plot area: its plot and axis options, the layout definitions built from them,
    // and the plugins, images, palette, value colors and symbols of the chart definition it belongs to.
    internal abstract class ChartModelBase<TDefinition> where TDefinition : IDvDefinition
    {
        /// <summary>
        /// Null until the first traversal builds it, then kept for the life of the model.
        /// </summary>
        private List<IPlotDefinition> layoutDefinitions;

        protected ChartModelBase(TDefinition definition, List<PlotOption2> plotOptions, List<IAxis2> axisOptions)
        {
            this.definition = definition;
            _plotOptions = plotOptions;
            _axisOptions = axisOptions;
        }

        protected TDefinition definition { get; }

        public List<PlotOption2> _plotOptions { get; }

        public List<IAxis2> _axisOptions { get; }

        public PluginCollection _pluginCollection => definition._pluginCollection;

        public IImageProvider _imageProvider => definition._imageProvider;

        public IPaletteColorProvider _getPaletteColorProvider() => definition._getPaletteColorProvider();

        public IValueColorProvider _getValueColorProvider() => definition._getValueColorProvider();

        public ISymbolDefinitionProvider _getSymbolDefinitionProvider() => definition._getSymbolDefinitionProvider();

        public abstract ISchema _findDataSchema(string name);

        public abstract IChartConfig _getDvConfigOption();

        public abstract PlotAreaOption _getPlotAreaOption();

        public abstract ILegendOptionPicker _getLegendOptionPickPolicy();

        public void _traverseLayoutDefinition(LayoutCallback<IPlotDefinition> callback)
        {
            // Built once and cached: later traversals reuse the list, so changes made to
            // _plotOptions or _axisOptions after the first traversal never reach the layout
            // definitions.
            if (layoutDefinitions == null)
            {
                layoutDefinitions = LayoutDefinitionBuilder.__layoutDefinitionListBuilder._buildLayoutDefinitions((IChartModel)this, _plotOptions, _axisOptions);
            }
            foreach (IPlotDefinition layoutDefinition in layoutDefinitions)
            {
                // The callback sees the definitions in the order the builder returned them, once
                // each per traversal.
                callback(layoutDefinition);
            }
        }
    }
}
