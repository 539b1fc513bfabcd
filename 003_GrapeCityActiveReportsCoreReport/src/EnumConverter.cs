using System;
using LegacyDef = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition;
using Definition = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Converts the enums of the legacy chart definition to those of the chart definition. Most have the same member
	/// names; a member with no namesake takes the target's default.
	/// </summary>
	internal static class EnumConverter
	{
		static TOut ByName<TOut>(Enum value, TOut fallback) where TOut : struct
			=> Enum.TryParse(value.ToString(), out TOut result) ? result : fallback;

		/// <summary>The plot type that a legacy plot's chart type names; a custom plot or an unknown type gives a column plot.</summary>
		public static Definition.PlotType ConvertPlotType(LegacyPlotKind type, LegacyDef.PlotChartType chartType)
			=> ByName(chartType, Definition.PlotType.Column);

		/// <summary>Stacked series stack; clustered ones, and those with no grouping, stand side by side.</summary>
		public static Definition.Arrangement ConvertArrangement(LegacyEncodings.LegacySeriesEncoding.GroupType group)
			=> group == LegacyEncodings.LegacySeriesEncoding.GroupType.Stack ? Definition.Arrangement.Stack : Definition.Arrangement.Group;

		/// <summary>Polygonal (radar) axes are polar; radial and cartesian axes keep their kind.</summary>
		public static Definition.AxisMode ConvertAxisMode(LegacyDef.AxisMode mode)
			=> mode == LegacyDef.AxisMode.Polygonal ? Definition.AxisMode.Polar : ByName(mode, Definition.AxisMode.Cartesian);

		public static Definition.ClippingMode ConvertClippingMode(LegacyDef.ClippingMode mode) => ByName(mode, Definition.ClippingMode.Clip);

		public static Definition.LineAspect ConvertLineAspect(LegacyDef.LineAspect aspect) => ByName(aspect, Definition.LineAspect.Default);

		public static Definition.OverlappingLabels ConvertOverlappingLabels(LegacyDef.OverlappingLabels labels) => ByName(labels, Definition.OverlappingLabels.Auto);

		public static Definition.ShowNulls ConvertShowNulls(LegacyDef.ShowNulls showNulls) => ByName(showNulls, Definition.ShowNulls.Gaps);

		public static Definition.ReferenceLineAggregateType ConvertReferenceLineAggregateType(LegacyDef.ReferenceLineAggregateType type)
			=> ByName(type, Definition.ReferenceLineAggregateType.Sum);

		public static Definition.OverlayType ConvertOverlayType(LegacyDef.OverlayType type) => ByName(type, Definition.OverlayType.ReferenceLine);

		public static Definition.TextPosition ConvertTextPosition(LegacyDef.TextPosition position) => ByName(position, Definition.TextPosition.Auto);

		public static Definition.Orientation ConvertOrientation(LegacyDef.Orientation orientation) => ByName(orientation, Definition.Orientation.Vertical);

		public static Definition.Position ConvertPosition(LegacyDef.Position position) => ByName(position, Definition.Position.Right);
	}
}
