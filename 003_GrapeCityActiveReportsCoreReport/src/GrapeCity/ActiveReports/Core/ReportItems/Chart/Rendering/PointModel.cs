/*
 * Turns one laid-out chart point into its value, bounds, fill, border and marker colors, and data
 * label text for callers outside the layout engine.
 */
using System.Drawing;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.ActiveReports.Rendering.Tools;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering
{
	public class PointModel
	{
		internal PointModel(IChartItem point)
		{
			var p = (IChartPointView)point;
			var pd = (IDataPointValue)point;

            // Each style brush is cast to ChartColorStyle; a null brush yields a null color
            // instead of throwing here.
            var fill = ((ChartColorStyle)point.style.Fill)?.color;
            var stroke = ((ChartColorStyle)point.style.stroke)?.color;
            var symbolFill = ((ChartColorStyle)point.style.symbolFill)?.color;

			Value = pd.value;
			Bounds = ChartModel.GetShapeBounds(p._shape());
			BackGroundColor = fill.ToColor();
			BorderColor = stroke.ToColor();
			MarkerBackGroundColor = symbolFill.ToColor();
			// Label is null when the point has no data label.
			Label = pd.dataLabel?.Text;
		}

		public RectangleF Bounds { get; }

		public Color BackGroundColor { get; }

		public Color BorderColor { get; }

		public Color MarkerBackGroundColor { get; }

		public double? Value { get; }

		public string Label { get; }
	}
}
