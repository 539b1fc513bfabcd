/*
 * Per-plot display options with non-trivial defaults. These include a bar line matching
 * ChartStyleHelpers' defaults, bar sizes of 0.55, ShowNulls.Gaps, a 360 sweep and Cartesian axes.
 * Offset and InnerRadius pass through range validation and are stored rounded to two decimals.
 */
using System;
using System.Collections.ObjectModel;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.ActiveReports.PageReportModel.Validation;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
	public class PlotConfig
	{
		private double _innerRadius;
		private double _offset;

		public OverlappingLabels OverlappingLabels { get; set; }

		public bool BarLines { get; set; }

		/// <summary>
		/// Built from the ChartStyleHelpers constants, so IsBarLineDefault is true for a new
		/// config.
		/// </summary>
		public Line BarLineStyle { get; set; } = new Line
		{
			Style = ChartStyleHelpers.BarLineStyleDefault,
			Width = ChartStyleHelpers.LineWidthDefault,
			Color = ChartStyleHelpers.LineColorDefault
		};

		public BarSettings Bar { get; set; } = new BarSettings
		{
			BottomWidth = 0.55,
			NeckHeight = 1,
			Overlap = 0.0,
			TopWidth = 0.55,
			Width = 0.55
		};

		public ShowNulls ShowNulls { get; set; } = ShowNulls.Gaps;

		public ClippingMode ClippingMode { get; set; }

		public double Offset
		{
			get { return _offset; }
			set
			{
				// Checked against 0 to 1 before rounding. For example, 0.456 is stored as 0.46.
				ValidationUtils.ValidateDouble(value, 0, 1);

				_offset = Math.Round(value, 2);
			}
		}

		public Arrangement SeriesArrangement { get; set; }

		public int StartAngle { get; set; }
		public AxisMode AxisMode { get; set; } = AxisMode.Cartesian;

		public double InnerRadius
		{
			get { return _innerRadius; }
			set
			{
				// Range is 0 to 0.99. Rounding happens after validation, so 0.986 passes and is
				// stored as 0.99.
				ValidationUtils.ValidateDouble(value, 0, 0.99);

				_innerRadius = Math.Round(value, 2);
			}
		}

		public int Sweep { get; set; } = 360;

		public bool SwapAxes { get; set; }

		public Collection<Overlay> Overlays { get; } = new Collection<Overlay>();

		public LineAspect LineAspect { get; set; }

		public Collection<Pointer> Pointers { get; } = new Collection<Pointer>();

		public Collection<CustomLabel> CustomLabels { get; } = new Collection<CustomLabel>();
	}
}
