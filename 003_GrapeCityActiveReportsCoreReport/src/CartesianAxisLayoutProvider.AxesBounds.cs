using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	// The bounds of all vertical or all horizontal axes: the union of each axis's measured bounds (null when none has any).
	internal partial class CartesianAxisLayoutProvider
	{
		private IRectangle MeasureVerticalAxesBounds(List<IAxisLabelMeasure> axes, double length, IRectangle plotRect)
		{
			IRectangle bounds = null;
			foreach (var axis in axes)
			{
				bounds = Union(bounds, MeasureVerticalAxisBounds(axis, length));
			}
			return bounds;
		}

		private IRectangle MeasureHorizontalAxesBounds(List<IAxisLabelMeasure> axes, double length, IRectangle plotRect)
		{
			IRectangle bounds = null;
			foreach (var axis in axes)
			{
				bounds = Union(bounds, MeasureHorizontalAxisBounds(axis, length));
			}
			return bounds;
		}
	}
}
