/*
 * Plugin acting as a plot definition factory. The constructor fixes Name, Type and a zero-index
 * loader priority. queryInterface returns this instance for two specific names and null otherwise.
 * _buildPlotDefinition creates a HiLoPlotDefinition only for options whose type matches one
 * encoded string.
 */
using System;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LabelPlugin : IPlotDefinitionFactory, IInterfaceQuery, IPlugin
	{
		public LabelPlugin()
		{
			Name = TextResources.DecodeText("", 62969);
			Type = TextResources.DecodeText("", 62597);
			priority = ChartDataLoader.GetDoubleValue(0);
		}

		public IPlotDefinition2 _buildPlotDefinition(IPlotAreaDefinition a, PlotOption2 b, ICoordinateSystemHolder c)
		{
			if ((b.type == TextResources.DecodeText("", 60934)? 0 : 1) == 0)
			{
				// The encodings' values are overwritten on the caller's option before
				// construction, so the new definition sees the parsed values.
				b.encodings.values = TrendlineOptionParser._fromEncodingOption(b.encodings);
				return new HiLoPlotDefinition<IPlotAreaDefinition>(a, a._findDataSchema(b.data), b, null);
			}
			return null;
		}

		public string Name { get; private set; }

		public string Type { get; private set; }

		public double priority { get; private set; }

		public IInterfaceQuery queryInterface(string a)
		{
			if (a == TextResources.DecodeText("", 61963) || a == TextResources.DecodeText("", 59298))
			{
				return this;
			}
			return null;
		}

		/// <summary>
		/// A single shared instance is created when the type initializes.
		/// </summary>
		public static readonly LabelPlugin _defaultPlugin = new LabelPlugin();
	}
}
