/*
 * Holds a chart's zoom settings and, alongside them, the plug-ins that build line axes and their
 * views. ZoomOptions sets no defaults in its constructor: JSON, when given, is loaded into
 * otherwise unset fields, and the two mouse flags report a loader fallback while unset.
 * LineAxisDefinitionBuilder and LineAxisViewBuilder follow the same steps as the polygonal
 * builders but create a LineAxisDefinition and AxisLabelLayout views.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ZoomOptions : OptionBase, IChartOption, IZoomOptions
	{
		public ZoomOptions(JsonElement? json = null, bool? strictMode = null) : base(default(JsonElement?), strictMode)
		{
			if (json.HasValue)
			{
				OptionHelper.LoadOptions<ZoomOptions>(this, json, strictMode);
			}
		}

		private bool? _enableMouseWheel;
		private bool? _enableMouseDoubleClick;
		private IZoomButtons _zoomButtons;
		private string _zoomMode;

		[ValueConverter(typeof(StringConverter), true)]
		public string zoomMode
		{
			get
			{
				return _zoomMode;
			}
			set
			{
				if (_zoomMode != value)
				{
					_zoomMode = value;
				}
			}
		}

		[ValueConverter(typeof(ObjectConverter), false, "_ZoomButtonOption")]
		public IZoomButtons zoomButtons
		{
			get
			{
				return _zoomButtons;
			}
			// Unlike NavigatorOptions.style, null is stored as given, so zoomButtons may be null.
			set
			{
				if (!ReferenceEquals(_zoomButtons, value))
				{
					_zoomButtons = value;
				}
			}
		}

		[ValueConverter(typeof(NullableBoolJsonConverter), true)]
		public bool? enableMouseDoubleClick
		{
			get
			{
				// The getter never returns null. An unset flag reads as true exactly when the
				// loader's integer is nonzero, so callers cannot tell an unset flag from one set
				// to the same value.
				return _enableMouseDoubleClick ?? ChartDataLoader.GetIntValue(1) != 0;
			}
			set
			{
				// Assigning null clears a stored value, so the getter falls back again. For
				// example, after setting false and then null, the getter reads the loader value
				// once more.
				if (!_enableMouseDoubleClick.HasValue || _enableMouseDoubleClick != value)
				{
					_enableMouseDoubleClick = value;
				}
			}
		}

		[ValueConverter(typeof(NullableBoolJsonConverter), true)]
		public bool? enableMouseWheel
		{
			get
			{
				return _enableMouseWheel ?? ChartDataLoader.GetIntValue(1) != 0;
			}
			set
			{
				if (!_enableMouseWheel.HasValue || _enableMouseWheel != value)
				{
					_enableMouseWheel = value;
				}
			}
		}
	}

	internal class LineAxisDefinitionBuilder : IAxisDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		public LineAxisDefinitionBuilder()
		{
			Name = TextResources.DecodeText("", 62271);
			Type = TextResources.DecodeText("", 59024);
			priority = ChartDataLoader.GetDoubleValue(1);
		}

		public IAxisDefinition _buildAxisDefinition(ICoordinateSystemDefinition coordinateSystem, IPlotDefinition2 plot, IAxis2 axis, IPluginConfig config)
		{
			// Any coordinate-system type other than the two names checked here returns null; the
			// orientation follows the same axis.type and swapAxes rule as the polygonal builder.
			if (plot._getCoordinateSystemType() == TextResources.DecodeText("", 58538) || plot._getCoordinateSystemType() == TextResources.DecodeText("", 59575))
			{
				return new LineAxisDefinition(coordinateSystem, axis, (Orientation)(plot._plotConfigOption.swapAxes ? axis.type == 0 ? ChartDataLoader.GetIntValue(1) : ChartDataLoader.GetIntValue(0) : axis.type == 0 ? ChartDataLoader.GetIntValue(0) : ChartDataLoader.GetIntValue(1)), null);
			}

			return null;
		}

		public string Name { get; private set; }

		public string Type { get; private set; }

		public double priority { get; private set; }

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == TextResources.DecodeText("", 58289) ||
			interfaceName == TextResources.DecodeText("", 62299))
			{
				return this;
			}

			return null;
		}

		/// <summary>
		/// A single shared instance, created once when the class is first used.
		/// </summary>
		public static readonly LineAxisDefinitionBuilder _defaultLineAxisDefinitionBuilder = new LineAxisDefinitionBuilder();
	}

	internal class LineAxisViewBuilder : IAxisViewBuilder, IInterfaceQuery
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
			// Orientation equal to GetIntValue(1) gets an AxisLabelLayout2, orientation 0 gets an
			// AxisLabelLayout, and any other value gets null.
			if ((int)axis._orientation == ChartDataLoader.GetIntValue(1))
			{
				return new AxisLabelLayout2<ICoordinateSystemView>(cartesian, axis);
			}
			else
			{
				if (axis._orientation == 0)
				{
					return new AxisLabelLayout<ICoordinateSystemView>(cartesian, axis);
				}
			}

			return null;
		}

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == TextResources.DecodeText("", 59429))
			{
				return this;
			}

			return null;
		}
	}
}
