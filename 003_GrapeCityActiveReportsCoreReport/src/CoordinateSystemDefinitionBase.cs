/*
 * Base for coordinate system definitions. It holds the chart type, alignment, the plot and axis
 * definition lists and a view builder. Schema, config and plot-area option lookups are all
 * forwarded to the owning plot-area definition. Both lists start empty and are handed out by
 * reference, so contents added through the properties are kept.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class CoordinateSystemDefinitionBase : ICoordinateSystemDefinition, IAxisProvider, IPlotProvider
    {
        private readonly List<IAxisDefinition> _axisDefinitionList;
        protected readonly IPlotAreaDefinition _plotAreaDefinition;

        public CoordinateSystemDefinitionBase(IPlotAreaDefinition plotAreaDefinition, string chartType, HAlign? hAlign, VAlign? vAlign, ICoordinateSystemViewBuilder viewBuilder)
        {
            _plotAreaDefinition = plotAreaDefinition;
            ChartType = chartType;
            _hAlign = hAlign;
            _vAlign = vAlign;
            // The plugin collection is read from the plot area once, here, so plotAreaDefinition
            // must be non-null when the object is built.
            _pluginCollection = plotAreaDefinition._pluginCollection;
            _plotDefinitions = new List<IPlotDefinition2>();
            _axisDefinitionList = new List<IAxisDefinition>();
            _viewBuilder = viewBuilder;
        }

        public string ChartType { get; private set; }

        public HAlign? _hAlign { get; private set; }

        public VAlign? _vAlign { get; private set; }

        public PluginCollection _pluginCollection { get; private set; }

        public List<IPlotDefinition2> _plotDefinitions { get; private set; }

        public List<IAxisDefinition> _axisDefinitions
        {
            // The list field is readonly, but its contents can still be changed through this
            // property.
            get { return _axisDefinitionList; }
        }

        public ICoordinateSystemViewBuilder _viewBuilder { get; private set; }

        public string _getType()
        {
            // Returns the chart type string passed to the constructor.
            return ChartType;
        }

        public ISchema _findDataSchema(string id)
        {
            return _plotAreaDefinition._findDataSchema(id);
        }

        public IChartConfig _getDvConfigOption()
        {
            return _plotAreaDefinition._getDvConfigOption();
        }

        public PlotAreaOption _getPlotAreaOption()
        {
            return _plotAreaDefinition._getPlotAreaOption();
        }
    }
}
