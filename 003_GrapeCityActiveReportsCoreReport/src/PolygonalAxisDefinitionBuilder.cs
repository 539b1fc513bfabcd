/*
 * Plug-ins that build polygonal axes. PolygonalAxisDefinitionBuilder turns a plot's axis into a
 * PolygonalAxisDefinition with an orientation, and PolygonalAxisViewBuilder turns that definition
 * into a view chosen by the orientation. Each answers queryInterface with itself for the names it
 * recognises and with null otherwise.
 */
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PolygonalAxisDefinitionBuilder : IAxisDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		public PolygonalAxisDefinitionBuilder()
		{
			Name = TextResources.DecodeText("", 62193);
			Type = TextResources.DecodeText("", 59502);
			priority = ChartDataLoader.GetDoubleValue(1);
		}

		public IAxisDefinition _buildAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IPlotDefinition2 plot, IAxis2 axis, IPluginConfig config)
		{
			// Only two coordinate-system types are handled; any other plot gets null. The
			// orientation comes from axis.type and swapAxes: without swapping, a type-0 axis gets
			// GetIntValue(0) and any other type gets GetIntValue(1), and swapAxes exchanges the
			// two.
			if (plot._getCoordinateSystemType() == TextResources.DecodeText("", 58227) || plot._getCoordinateSystemType() == TextResources.DecodeText("", 58629))
			{
				return new PolygonalAxisDefinition(coordinateSystem, axis, (Orientation)(plot._plotConfigOption.swapAxes ? axis.type == 0 ? ChartDataLoader.GetIntValue(1) : ChartDataLoader.GetIntValue(0) : axis.type == 0 ? ChartDataLoader.GetIntValue(0) : ChartDataLoader.GetIntValue(1)), null);
			}

			return null;
		}

		public string Name { get; private set; }

		public string Type { get; private set; }

		public double priority { get; private set; }

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == TextResources.DecodeText("", 59090) ||
			interfaceName == TextResources.DecodeText("", 58579))
			{
				return this;
			}

			return null;
		}

		public static readonly PolygonalAxisDefinitionBuilder _defaultPolygonalAxisDefinitionBuilder = new PolygonalAxisDefinitionBuilder();
	}

	internal class PolygonalAxisViewBuilder : IAxisViewBuilder, IInterfaceQuery
	{
		public IAxisView buildAxisView(ICoordinateSystemView coordinateSystem, IAxisDefinition axis)
		{
			ICartesianCoordinateSystem cartesian = default;
			if (!(coordinateSystem is ICartesianCoordinateSystem cartesianSystem))
			{
				return null;
			}
			else
			{
				cartesian = cartesianSystem;
			}

			// The orientation from the definition builder's GetIntValue(1) branch yields a
			// RadialSeriesView, orientation 0 yields a PolygonalAxisView, and any other value
			// yields null.
			if ((int)axis._orientation == ChartDataLoader.GetIntValue(1))
			{
				return new RadialSeriesView(cartesian, axis);
			}
			else
			{
				if (axis._orientation == 0)
				{
					return new PolygonalAxisView(cartesian, axis);
				}
			}

			return null;
		}

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == TextResources.DecodeText("", 63692))
			{
				return this;
			}

			return null;
		}
	}
}
