using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The model of the plots drawn inside the points of a plot: their plot and axis options, and the
    /// layout definitions built from them. Plugins, images, palette, colors, symbols, options and data
    /// schemas are those of the plot the points belong to.
    /// </summary>
    internal class PointLayoutListBuilder : IChartModel
    {
        private readonly IPlotDefinition owner;
        private List<IPlotDefinition> layoutDefinitions;

        public PointLayoutListBuilder(IPlotDefinition owner, List<PlotOption2> plotOptions, List<IAxis2> axisOptions)
        {
            this.owner = owner;
            _plotOptions = plotOptions;
            _axisOptions = axisOptions;
        }

        public List<PlotOption2> _plotOptions { get; }

        public List<IAxis2> _axisOptions { get; }

        public PluginCollection _pluginCollection => owner._pluginCollection;

        public IImageProvider _imageProvider => owner._imageProvider;

        public IChartConfig _getDvConfigOption() => owner._getDvConfigOption();

        public PlotAreaOption _getPlotAreaOption() => owner._getPlotAreaOption();

        public ILegendOptionPicker _getLegendOptionPickPolicy() => owner._getLegendOptionPickPolicy();

        public IPaletteColorProvider _getPaletteColorProvider() => owner._getPaletteColorProvider();

        public IValueColorProvider _getValueColorProvider() => owner._getValueColorProvider();

        public ISymbolDefinitionProvider _getSymbolDefinitionProvider() => owner._getSymbolDefinitionProvider();

        public ISchema _findDataSchema(string name) => owner._findDataSchema(name);

        public void _traverseLayoutDefinition(LayoutCallback<IPlotDefinition> callback)
        {
            if (layoutDefinitions == null)
            {
                layoutDefinitions = LayoutDefinitionBuilder.__layoutDefinitionListBuilder._buildLayoutDefinitions(this, _plotOptions, _axisOptions);
            }
            foreach (IPlotDefinition layoutDefinition in layoutDefinitions)
            {
                callback(layoutDefinition);
            }
        }
    }
}
