/*
 * A plugin factory that builds a CartesianCoordinatePlot definition only for Bar chart options.
 */
using System;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PlotDefinitionPlugin : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
	{
		public static readonly PlotDefinitionPlugin _defaultPlugin = new PlotDefinitionPlugin();

		public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition chart, PlotOption2 sd, ICoordinateSystemHolder extensions)
		{
			// Any other chart type yields null.
			if (sd.type == ChartType.Bar)
			{
				// The data schema is found through the option's data reference, and the remaining
				// three arguments are passed as null.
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
		/// The plugin answers IMember and IPlotType queries with itself and returns null for any
		/// other name.
		/// </summary>
		public IInterfaceQuery queryInterface(string type)
		{
			if (type == "IMember") return this;
			if (type == "IPlotType") return this;

			return null;
		}

		/// <summary>
		/// The constructor sets the display name, the type key and the priority of the shared
		/// default instance.
		/// </summary>
		public PlotDefinitionPlugin()
    {
      Name = "Bar series type";
      Type = "ar.bar";
      priority = ChartDataLoader.GetDoubleValue(0);
    }
  }
}
