/*
 * Builds waterfall plots for the chart engine and exposes one shared default instance with a name,
 * a type and a priority of 0. _buildPlotDefinition creates a waterfall plot only when the option's
 * type equals a decoded resource string, and returns null otherwise. queryInterface returns this
 * instance for two decoded identifiers.
 */
using System;
using System.Numerics;
using GrapeCity.Common;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Text.Json;
    internal class WaterfallChartPlugin : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
    {
        public WaterfallChartPlugin()
        {
            Name = TextResources.DecodeText( "솨", 58750 );
            Type = TextResources.DecodeText( "솀", 59281 );
            priority = 0;
        }
        public IPlotDefinition2 _buildPlotDefinition( IPlotAreaDefinition _plotData_, PlotOption2 _graph_, ICoordinateSystemHolder _globals_ )
        {
            // The plot gets the data schema found for the option's data key, and its three
            // trailing arguments are passed as null.
            if( _graph_.type == TextResources.DecodeText( "솨", 58239 ) )
            {
                return new WaterfallChartPlot<IPlotAreaDefinition>( _plotData_, _plotData_._findDataSchema( _graph_.data ), _graph_, null, null, null );
            }
            return null;
        }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }
        public IInterfaceQuery queryInterface( string interfaceId )
        {
            // Any other identifier yields null, so callers must check the result before they use
            // it.
            if( interfaceId == TextResources.DecodeText( "솨", 59827 ) || interfaceId == TextResources.DecodeText( "솨", 60189 ) ) return this;
            return null;
        }
        public static readonly WaterfallChartPlugin _defaultPlugin = new WaterfallChartPlugin();
    }
}
