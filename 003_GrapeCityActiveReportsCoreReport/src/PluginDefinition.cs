/*
 * Builds a SankeyRadialPlot coordinate-system definition for one encoded type string and returns
 * null for any other type. The plugin answers interface queries for two encoded names, and a
 * shared instance is kept in _defaultPlugin.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PluginDefinition : ICoordinateSystemDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        public PluginDefinition()
        {
            this.Name = "Default";
            this.Type = TextResources.DecodeText("", 61094);
            this.priority = ChartDataLoader.GetDoubleValue(0);
        }

        /// <summary>
        /// Passes the plot area, type and alignments unchanged to the new definition.
        /// </summary>
        public ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition plotArea, string type, System.Nullable<HAlign> hAlign, System.Nullable<VAlign> vAlign)
        {
            if (type == TextResources.DecodeText("", 62274))
            {
                return new SankeyRadialPlot(plotArea, type, hAlign, vAlign);
            }
            return null;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }

        /// <summary>
        /// Returns itself for either of two encoded interface names and null for any other name.
        /// </summary>
        public IInterfaceQuery queryInterface(string name)
        {
            if (name == TextResources.DecodeText("", 58447) || name == TextResources.DecodeText("", 58404))
            {
                return this;
            }
            return null;
        }

        public static readonly PluginDefinition _defaultPlugin = new PluginDefinition();
    }
}
