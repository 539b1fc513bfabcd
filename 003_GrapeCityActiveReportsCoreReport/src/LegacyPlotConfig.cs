using System.Collections.Generic;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;
using LegacyDef = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// The settings of a legacy plot: axes and bars, lines and symbols, labels and tooltips, overlays, custom labels,
	/// pointers, the action of its points, and its style.
	/// </summary>
	internal class LegacyPlotConfig
	{
		public bool Radial { get; set; }

		public LegacyDef.AxisMode AxisMode { get; set; }

		public Definition.BarSettings Bar { get; set; }

		public bool BarLines { get; set; }

		public Style BarLineStyle { get; set; } = new Style();

		public LegacyDef.ClippingMode ClippingMode { get; set; }

		public double InnerRadius { get; set; }

		public LegacyDef.LineAspect LineAspect { get; set; }

		public double Offset { get; set; }

		public LegacyDef.ShowNulls ShowNulls { get; set; }

		public int StartAngle { get; set; }

		public bool SwapAxes { get; set; }

		public int Sweep { get; set; } = 360;

		/// <summary>Whether each value of a row becomes a point of its own series (the values are unpivoted).</summary>
		public bool UnpivotData { get; set; }

		public Action Action { get; set; }

		public Style Style { get; set; } = new Style();

		public double Opacity { get; set; } = 1;

		public bool Symbols { get; set; }

		public LegacyDef.SymbolShape SymbolShape { get; set; }

		public int SymbolSize { get; set; }

		public double SymbolOpacity { get; set; } = 1;

		public Style SymbolStyle { get; set; } = new Style();

		public LabelSettings Text { get; set; } = new LabelSettings();

		public TooltipSettings Tooltip { get; set; } = new TooltipSettings();

		public List<LegacyCustomLabel> CustomLabels { get; } = new List<LegacyCustomLabel>();

		public List<LegacyOverlay> Overlays { get; } = new List<LegacyOverlay>();

		public List<LegacyPointer> Pointers { get; } = new List<LegacyPointer>();

		/// <summary>The labels of the points: their template, position, offset, style and connecting line.</summary>
		internal class LabelSettings
		{
			public string Template { get; set; } = string.Empty;

			public LegacyDef.TextPosition TextPosition { get; set; }

			public TextLinePosition LinePosition { get; set; }

			public double Offset { get; set; }

			public LegacyDef.OverlappingLabels OverlappingLabels { get; set; }

			public Style Style { get; set; } = new Style();

			public Style ConnectingLine { get; set; } = new Style();
		}

		/// <summary>The tooltips of the points: their template.</summary>
		internal class TooltipSettings
		{
			public string Template { get; set; } = string.Empty;
		}
	}
}
