// ReSharper disable InconsistentNaming

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Plugin named "sankey" of type "circular" that acts as a plot-definition factory and answers
	/// interface queries on itself.
	/// </summary>
	internal class SankeyPlugin : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
	{
		public SankeyPlugin()
		{
			Name = "sankey";
			Type = "circular";
			priority = ChartDataLoader.GetDoubleValue(0);
		}

		public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition data, PlotOption2 conf, ICoordinateSystemHolder resolver)
		{
			// A Sankey definition is built only when the type is "sankey" and axisMode, cast to
			// int, matches the loader integer at index 1, with the schema found from conf.data;
			// any other configuration gets null.
			if (conf.type == "sankey" && (int)conf.config.axisMode == ChartDataLoader.GetIntValue(1))
				return new SankeyPlotDefinition<IPlotAreaDefinition>(data, data._findDataSchema(conf.data), conf);

			return null;
		}

		public string Name { get; private set; }
		public string Type { get; private set; }
		public double priority { get; private set; }

		public IInterfaceQuery queryInterface(string name)
		{
			// Either of the two decoded names returns this plugin; any other name returns null.
			if (name == TextResources.DecodeText("", 58687) || name == TextResources.DecodeText("", 62181))
				return this;

			return null;
		}

		/// <summary>
		/// Shared instance created once per type.
		/// </summary>
		public static readonly SankeyPlugin _defaultPlugin = new SankeyPlugin();
	}
}
