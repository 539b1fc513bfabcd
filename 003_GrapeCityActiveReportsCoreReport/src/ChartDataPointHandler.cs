/*
 * Builds chart legend entries from data points and supplies three chart plugins: a linear
 * value-axis scale and two plot-layout builders. The legend builder walks the point views chosen
 * by the legend policy and groups them under one key per series (cartesian points) or per value
 * (other points). It adds one formatted legend item for each new key. The scale plugin pads axis
 * ranges and lists tick positions. The layout plugins return a StackedValueCalculator for bar
 * views in cross axis mode or pie mode, but only when the plugin registry holds their own entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using GrapeCity.ActiveReports.Expressions;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Options;
using GrapeCity.ActiveReports.Core.NumberFormatting;
using GrapeCity.ActiveReports.Core.NumberFormatting.Implementation;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataLabelBuilder : SymbolLegendBuilder
	{
		public DataLabelBuilder(ChartContext builderDependency, List<DataFieldBinding> zones) : base(builderDependency, zones)
		{
		}
		/// <summary>
		/// For cartesian points the key is the series model's index as a double, so every point of
		/// one series maps to the same key and the same legend item; other point kinds use the
		/// field value read for the zone.
		/// </summary>
		protected AggregateValue ResolveDataPointKey(IChartPointView dataPoint, DataFieldBinding zone)
		{
			if (dataPoint is ICartesianPointView)
			{
				return (AggregateValue)(double)((ICartesianPointView)dataPoint)._getCartesianSeriesView()._getCartesianSeriesDataModel()._index();
			}
			else
			{
				return ReadValue(dataPoint, zone);
			}
		}
		protected override void Prepare(IPlotView2 plotView)
		{
			var pluginRegistry = plotView._getDefinition()._plotAreaOption.plugins;
			var pluginCollection = plotView._getDefinition()._pluginCollection;
			var formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, plotView._getDefinition()._pluginCollection);
			var pointViews = LegendPolicyBuilders._defaultBuildInLegendDataPointsPolicyBuilders()._dataPointsPolicy(legend, pluginRegistry, pluginCollection)._getPointViews(plotView, legend);
			List<PointLegendItem> dataPoints = new List<PointLegendItem>();
			foreach (var zone in definitions)
			{
				foreach (var pointView in pointViews)
				{
					// Empty points are skipped, and a point counts for a zone only when its plot
					// definition is the zone's own.
					if (!pointView._isEmptyModel() && pointView._getPlotView()._getDefinition() == zone._getPlotDefinition())
					{
						var x = ResolveDataPointKey(pointView, zone);
						var points = legend._dataPointKeysMap._get(x);
						// The first point seen for a key creates its list and its legend item;
						// later points with that key only join the list, so the item's text comes
						// from the first point's value.
						if (points == null)
						{
							points = new List<IChartPointView>();
							legend._dataPointKeysMap._set(x, points);
							var rawValue = ReadValue(pointView, zone);
							// Without a formatter the raw value's own string form is used.
							string valueText = formatter != null ? formatter.format(zone._getFieldDefinition()._format, rawValue, null) : rawValue.toString();
							var dataPoint = new PointLegendItem(legend, valueText, x, rawValue, formatter);
							dataPoint._setSymbol(BuildLegendSymbol());
							dataPoints.Add(dataPoint);
						}
						points.Add(pointView);
					}
				}
			}
			// Items are added only after every zone has been walked, in the order their keys were
			// first seen.
			legend.__items.AddRange(dataPoints.ToArray());
		}
	}
	internal class LinearScalePlugin : ValueAxisScale, IAxisScalePolicyProvider, IInterfaceQuery, IPlugin
	{
		public static readonly LinearScalePlugin defaultPlugin = new LinearScalePlugin();
		public LinearScalePlugin()
		{
			Name = "_value_axis_";
			Type = PluginTypes._dataAxis;
			priority = 0;
		}
		public override IScaleRange calculateMinMax(double? min, double? max)
		{
			// Both bounds missing gives a 0..0 range: the span is 0, so the first branch leaves
			// both ends unchanged.
			if (min == null && max == null)
			{
				min = 0;
				max = 0;
			}
			double _min = min ?? 0;
			double _max = max ?? 0;

			var delta = _max - _min;

			if (_max >= 0 && _min >= 0)
			{
				// For non-negative ranges, the axis starts at 0 when sixty times the span exceeds
				// max; otherwise min drops by 43% of the span. Example: 10..20 has span 10 and 600
				// > 20, giving 0..21.2.
				if (delta * 5 * 10 * 1.2 > _max)
				{
					_min = 0;
				}
				else
				{
					_min -= (0.5 - 0.07) * delta;
				}
				_max += 0.12 * delta;
			}
			else if (_max <= 0 && _min <= 0)
			{
				// Non-positive ranges mirror the rule, pulling max up to 0 or by 43% of the span,
				// and min extends down by 12%.
				if (delta * 5 * 10 * 1.2 > -_min)
				{
					_max = 0;
				}
				else
				{
					_max += (0.5 - 0.07) * delta;
				}
				_min -= 0.12 * delta;
			}
			else
			{
				// Ranges that cross zero grow by 12% of the span at each end.
				_max += 0.12 * delta;
				_min -= 0.12 * delta;
			}

			double? newMin = _min;
			double? newMax = _max;
			return new AxisMinMax(newMin, newMax);
		}

		/// <summary>
		/// Lists ticks from min upward in tickGap steps until a tick passes max by more than
		/// scaleRange. Returns an empty list when either bound is null or NaN, or when the bounds
		/// are equal.
		/// </summary>
		public override List<double> calculateTicks(double? min, double? max, double tickGap, double scaleRange)
		{
			var ret = new List<double>();
			if (min != null && max != null && !DoubleHelper.isNaN(min) && !DoubleHelper.isNaN(max) && min != max)
			{
				var dMin = (double)min;
				double dValue;
				while (dMin - max <= scaleRange)
				{
					ret.Add(dMin);
					dValue = dMin + tickGap;
					// Stops when adding the gap no longer changes the value, for example with a
					// zero gap or a gap lost to double precision; otherwise the loop would repeat
					// forever.
					if (dValue == dMin) break;
					dMin = dValue;
				}
			}
			return ret;
		}
		/// <summary>
		/// Acts as its own scale policy only for the linear scale type; any other type gets null.
		/// </summary>
		public IAxisScale buildAxisScalePolicy(IAxisOptionModel state, ValueScaleType scaleType)
		{
			if (scaleType == ValueScaleType._linear)
			{
				return this;
			}
			return null;
		}

		/// <summary>
		/// Answers the value-scale and scale policy queries itself and passes any other name to the
		/// base class.
		/// </summary>
		public override IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == InterfaceNames._valueScalePolicy || interfaceName == InterfaceNames._scalePolicy)
			{
				return this;
			}
			return base.queryInterface(interfaceName);
		}

		public string Name { get; private set; }
		public string Type { get; private set; }
		public double priority { get; private set; }
	}

	internal class CartesianLayoutPlugin : IPlotLayoutBuilder, IInterfaceQuery, IPlugin
	{
		public static readonly CartesianLayoutPlugin defaultPlugin = new CartesianLayoutPlugin();
		public CartesianLayoutPlugin()
		{
			Name = "_cat_ax_size";
			Type = PluginTypes._plotLayout;

			priority = EchartAddInsPriority._defaultAxisSize;
		}

		/// <summary>
		/// Returns a stacking layout only when the registry holds an entry with this plugin's type
		/// and name and the view is a bar series in cross axis mode. A null registry, or any other
		/// case, yields null.
		/// </summary>
		public IPlotLayout buildPlotLayout(ICartesianPlotView state, List<IPluginConfig> pluginRegistry)
		{
			if (pluginRegistry != null)
			{
				if (pluginRegistry.Where(_isAxisPlugin).Count() == 0)
				{
					return null;
				}
				if (pluginRegistry.Count == 0)
				{
					return null;
				}

				if (state is IBarSeriesView)
				{
					if (state._getCartesianPlotDefinition()._getAxisMode() ==
						AxisMode.Cross)
					{
						return new StackedValueCalculator();
					}
				}
			}
			return null;

		}

		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == InterfaceNames._cartesianPlotLayoutPolicyBuilder || interfaceName == InterfaceNames._plotLayoutPolicyBuilder)
			{
				return this;
			}
			return null;
		}

		public string Name { get; private set; }
		public string Type { get; private set; }
		public double priority { get; private set; }
		/// <summary>
		/// An entry matches only when both its type and its name equal this plugin's.
		/// </summary>
		private bool _isAxisPlugin(IPluginConfig plugin)
		{
			if (plugin.type == Type)
			{
				return plugin.name == Name;
			}
			return false;
		}
	}

	internal class PieLayoutPlugin : IPlotLayoutBuilder, IInterfaceQuery, IPlugin
	{
		public static readonly PieLayoutPlugin defaultPlugin = new PieLayoutPlugin();
		public PieLayoutPlugin()
		{
			Name = "_pieDataPoint";
			Type = PluginTypes._plotLayout;
			priority = EchartAddInsPriority._defaultAxisSize;
		}
		/// <summary>
		/// Follows the same rules as the cartesian layout builder, except that the bar series must
		/// report itself as a pie.
		/// </summary>
		public IPlotLayout buildPlotLayout(ICartesianPlotView state, List<IPluginConfig> pluginRegistry)
		{
			if (pluginRegistry != null)
			{
				if (pluginRegistry.Where(_isAxisPlugin).Count() == 0)
				{
					return null;
				}
				if (pluginRegistry.Count == 0)
				{
					return null;
				}
				if (state is IBarSeriesView)
				{
					if (((IBarSeriesView)state)._isPie())
					{
						return new StackedValueCalculator();
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Answers both layout policy builder names with itself and returns null for any other
		/// name, with no base lookup.
		/// </summary>
		public IInterfaceQuery queryInterface(string interfaceName)
		{
			if (interfaceName == InterfaceNames._cartesianPlotLayoutPolicyBuilder || interfaceName == InterfaceNames._plotLayoutPolicyBuilder)
			{
				return this;
			}
			return null;
		}

		public string Name { get; private set; }
		public string Type { get; private set; }
		public double priority { get; private set; }
		private bool _isAxisPlugin(IPluginConfig plugin)
		{
			if (plugin.type == Type)
			{
				return plugin.name == Name;
			}
			return false;
		}
	}
}
