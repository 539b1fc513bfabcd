/*
 * A plugin that returns itself for coordinate system and geometry definition queries. It creates
 * an XyCoordinateSystem only when the requested definition type equals the Xy constant.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class XyCoordinateSystemPlugin : ICoordinateSystemDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		public static readonly XyCoordinateSystemPlugin _defaultPlugin = new XyCoordinateSystemPlugin();

		public string Name { get; private set; }
		public string Type { get; private set; }
		public double priority { get; private set; }

		public XyCoordinateSystemPlugin()
		{
			Name = "overlayXy";
			priority = 1;
			// This Type string is not the Xy value that _buildCoordinateSystemDefinition matches.
			Type = "overlayXyCoordinateSystemDefinition";
		}

		public IInterfaceQuery queryInterface(string pluginType)
		{
			// Any other query string returns null.
			if (pluginType == "coordinateSystemDefinition" || pluginType == "xyGeometryDefinition")
				return this;
			return null;
		}

		public ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition plotAreaDefinition, string coordinateSystemDefinitionType, HAlign? contentOrientation, VAlign? textOrientation)
		{
			// Any other definition type string, including null, returns null.
			if (coordinateSystemDefinitionType == XyCoordinateSystem._type)
				return new XyCoordinateSystem(plotAreaDefinition, contentOrientation, textOrientation);
			return null;
		}
	}
}
