/*
 * Converts report chart axis definitions into the visualization library's axis option objects.
 * GetChartAxisOptions handles each axis in two steps. GetAxisOption first builds the option from
 * its range, scale, tick, grid and label settings. SetAxisPositionOptions then fills in the width
 * and height bounds. Small helpers wrap the format string, unit values and text styles in the
 * option types the library expects, and no state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.DataVisualization.Options;
using COption = GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal static class AxisOptionBuilder
	{
		public static List<IAxis2> GetChartAxisOptions(IEnumerable<IAxis> axes)
		{
			// The result has exactly one option per input axis, in input order; the projection
			// runs while the list is being filled.
			return new List<IAxis2>(axes.Select(axis =>
			{
				var axisOption = GetAxisOption(axis);
				SetAxisPositionOptions(axisOption, axis);
				return axisOption;
			}));
		}

		private static AxisOptions GetAxisOption(IAxis axis)
		{
			// A null bound, or one whose string form is empty, stays unset so the library picks
			// that end of the range; any other value is converted to a double.
			double? max = axis.Max == null || string.IsNullOrEmpty(axis.Max.ToString())
				? (double?)null
				: ChartUtility.ConvertToDouble(axis.Max);
			double? min = axis.Min == null || string.IsNullOrEmpty(axis.Min.ToString())
				? (double?)null
				: ChartUtility.ConvertToDouble(axis.Min);
			// An inverted range, such as Min 10 with Max 5, drops both bounds rather than just
			// one, letting the library compute the whole range.
			if (min > max && min != null && max != null)
			{
				min = null;
				max = null;
			}
			// Tick sizes are divided from twips by 15, i.e. pixels at 96 dpi, so a 1-point tick
			// (20 twips) becomes about 1.33. A Percentage scale sets the percentage flag and
			// forces a Linear scale type; other scales are parsed by name. The group grid reuses
			// the axis line style.
			var axisOption = new AxisOptions()
			{
				axisLine = axis.AxisLine,
				format = GetFormatOption(axis.Format),
				labelAngle = new List<double?> { Convert.ToDouble(axis.LabelAngle) },
				reversed = axis.Reversed,
				logBase = axis.LogBase,
				labelStyle = GetTextStyleOption(axis.LabelStyle),
				lineStyle = StyleConverter.GetLineStyle(axis.LineStyle),
				majorGrid = axis.MajorGrid,
				majorGridStyle = StyleConverter.GetLineStyle(axis.MajorGridStyle),
				majorTickSize = (double)(axis.MajorTickSize.ToTwips() / 15f),
				majorTickStyle = StyleConverter.GetLineStyle(axis.MajorTickStyle),
				majorTicks = ChartUtility.ParseEnum<TickMark>(axis.MajorTicks.ToString()),
				majorUnit = axis.MajorUnit != null ? GetUnitOption(ChartUtility.ConvertToNullableDouble(axis.MajorUnit)) : null,
				max = max == null ? null : ChartUtility.CreateValueOption((double)max, ValueOptionType.Number),
				min = min == null ? null : ChartUtility.CreateValueOption((double)min, ValueOptionType.Number),
				minorGrid = axis.MinorGrid,
				minorGridStyle = StyleConverter.GetLineStyle(axis.MinorGridStyle),
				minorTickSize = (double)(axis.MinorTickSize.ToTwips() / 15f),
				minorTickStyle = StyleConverter.GetLineStyle(axis.MinorTickStyle),
				minorTicks = ChartUtility.ParseEnum<TickMark>(axis.MinorTicks.ToString()),
				minorUnit = axis.MinorUnit != null ? GetUnitOption(ChartUtility.ConvertToNullableDouble(axis.MinorUnit)) : null,
				origin = ChartUtility.ConvertToNullableDouble(axis.Origin),
				overlappingLabels = (OverlappingLabels)axis.OverlappingLabels,
				plots = new List<string>(axis.Plots),
				position = ChartUtility.ParseEnum<AxisPosition>(axis.Position.ToString()),
				percentage = axis.Scale == Definition.ValueScaleType.Percentage,
				scale = axis.Scale != Definition.ValueScaleType.Percentage ? new ScaleTypeOption() { type = ChartUtility.ParseEnum<COption.ValueScaleType>(axis.Scale.ToString()) } : new ScaleTypeOption() { type = COption.ValueScaleType.Linear },
				title = axis.Title ?? string.Empty,
				titleStyle = GetTextStyleOption(axis.TitleStyle),
				type = ChartUtility.ParseEnum<AxisType>(axis.Type.ToString()),
				groupGrid = TickMark.Outside,
				groupGridStyle = StyleConverter.GetLineStyle(axis.LineStyle),
			};
			// An Unspecified date mode leaves dateMode at its default instead of parsing the enum
			// name.
			if (axis.DateMode != Definition.AxisDateMode.Unspecified)
			{
				axisOption.dateMode = ChartUtility.ParseEnum<COption.DateMode>(axis.DateMode.ToString());
			}
			// Labels off gives None, hiding them. Labels on with an origin set leaves labels null.
			// Otherwise labels sit at the axis position.
			if (axis.Labels == false)
			{
				axisOption.labels = AxisPosition.None;
			}
			else if (axis.Labels && axisOption.origin != null)
			{
				axisOption.labels = null;
			}
			else
			{
				axisOption.labels = ChartUtility.ParseEnum<AxisPosition>(axis.Position.ToString());
			}

			// Only more than one label row adds the multi-row layout plugin; the fresh list
			// replaces any plugins already on the option.
			if (axis.LabelRowCount > 1)
			{
				var layoutArgs = new RowOption
				{
					row = axis.LabelRowCount
				};
				var layout = new PluginConfig
				{
					type = "TickLabelLayout",
					name = "MultiRowTickLabelLayoutPlugin",
					arguments = layoutArgs
				};
				axisOption.plugins = new List<IPluginConfig>();
				axisOption.plugins.Add(layout);
			}

			return axisOption;
		}

		/// <summary>
		/// Each size bound becomes a percentage value only when present and not NaN, so NaN is
		/// treated the same as a missing value.
		/// </summary>
		private static void SetAxisPositionOptions(AxisOptions axisOption, IAxis axis)
		{
			axisOption.width = axis.Width.HasValue && !double.IsNaN(axis.Width.Value) ? ChartUtility.CreateValueOption(axis.Width.Value, ValueOptionType.Percentage) : null;
			axisOption.maxWidth = axis.MaxWidth.HasValue && !double.IsNaN(axis.MaxWidth.Value) ? ChartUtility.CreateValueOption(axis.MaxWidth.Value, ValueOptionType.Percentage) : null;
			axisOption.height = axis.Height.HasValue && !double.IsNaN(axis.Height.Value) ? ChartUtility.CreateValueOption(axis.Height.Value, ValueOptionType.Percentage) : null;
			axisOption.maxHeight = axis.MaxHeight.HasValue && !double.IsNaN(axis.MaxHeight.Value) ? ChartUtility.CreateValueOption(axis.MaxHeight.Value, ValueOptionType.Percentage) : null;
		}

		/// <summary>
		/// A null format falls back to "g".
		/// </summary>
		private static IFormat GetFormatOption(string format)
		{
			var options = new TypedValue()
			{
				value = format ?? "g"
			};
			return options;
		}

		/// <summary>
		/// A zero unit returns null so the library chooses the spacing. A null unit does not match
		/// zero and yields settings holding a null value.
		/// </summary>
		private static IAxisBound GetUnitOption(double? value)
		{
			if (value == 0)
			{
				return null;
			}

			var unitOption = new DateValueSettings
			{
				value = value
			};
			return unitOption;
		}

		/// <summary>
		/// The font fields come from the converted text style, while padding and text decoration
		/// are read straight from the style.
		/// </summary>
		private static LabelStyleOption GetTextStyleOption(GrapeCity.ActiveReports.Extensibility.Rendering.Components.IStyle style)
		{
			var textStyle = StyleConverter.GetTextStyle(style);
			return new LabelStyleOption()
			{
				color = textStyle.color,
				fontFamily = textStyle.fontFamily,
				fontSize = textStyle.fontSize,
				fontStyle = textStyle.fontStyle,
				fontWeight = textStyle.fontWeight,
				padding = StyleConverter.GetPaddings(style),
				textDecoration = StyleConverter.GetTextDecorationOption(style),
				writingMode = textStyle.writingMode,
			};
		}
	}
}
