/*
 * A plugin factory that builds a CartesianCoordinatePlot definition only for SplineArea chart
 * options.
 */
using System;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SecondaryPlotDefinitionPlugin : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
	{
		public static readonly SecondaryPlotDefinitionPlugin _defaultPlugin = new SecondaryPlotDefinitionPlugin();

		public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition chart, PlotOption2 sd, ICoordinateSystemHolder extensions)
		{
			// Every other chart type returns null.
			if (sd.type == ChartType.SplineArea)
			{
				// The definition is built exactly as the bar plugin builds it: the schema comes
				// from the option's data, and three null arguments follow.
				return new CartesianCoordinatePlot<IPlotAreaDefinition>(chart, chart._findDataSchema(sd.data), sd, null, null, null);
			}

			return null;
		}

		#region member
		public string Name { get; private set; }
		public string Type { get; private set; }
		public double priority { get; private set; }
		#endregion

		/// <summary>
		/// The IMember and IPlotType queries return the plugin itself; any other name returns null.
		/// </summary>
		public IInterfaceQuery queryInterface(string type)
		{
			if (type == "IMember") return this;
			if (type == "IPlotType") return this;

			return null;
		}

    /// <summary>
    /// Fixes the display name, the type key and the priority.
    /// </summary>
    public SecondaryPlotDefinitionPlugin()
    {
      Name = "SplineArea uniform distribution type";
      Type = "ar.soa";
      priority = ChartDataLoader.GetDoubleValue(0);
    }
  }
}
