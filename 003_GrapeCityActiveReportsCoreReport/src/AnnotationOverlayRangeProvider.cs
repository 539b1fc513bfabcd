/*
 * Computes the bounding box of every overlay point that passes the optional min/max filters, so
 * the Cartesian chart can fit its range to annotation overlays. Each overlay view supplies paired
 * X and Y lists, and the loop widens a PlotBounds one point at a time.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System.Collections.Generic;
	using GrapeCity.DataVisualization.Chart;
	/// <summary>
	/// Represents overlay range of the cartesian chart.
	/// </summary>
	internal class AnnotationOverlayRangeProvider : IRangeCalculator
	{
		private readonly IAnnotationParent annotationParent;
		public IOverlayRange getOverlayRange(double? minX = default(double?), double? maxX = default(double?), double? minY = default(double?), double? maxY = default(double?))
		{
			PlotBounds bounds = new PlotBounds();
			for (List<IAnnotationView>.Enumerator enumerator = annotationParent._getAnnotationOverlayItemViews().GetEnumerator(); enumerator.MoveNext();)
			{
				IAnnotationView itemView = enumerator.Current;
				if (!(itemView is IChartElement))
				{
					continue;
				}
				IScatterPointCoordinates coordinates = itemView as IScatterPointCoordinates;
				List<double> xs = coordinates.XValues();
				List<double> ys = coordinates.YValues();
				// Overlays that return null for either list contribute no points.
				if (!(xs == null || ys == null)
					)
				{
					// X and Y are paired by index, so unequal counts throw rather than pair
					// mismatched values.
					if (xs.Count != ys.Count)
					{
						throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(36), xs.Count, ys.Count);
					}
					for (int j = 0; j < xs.Count; j += 1)
					{
						double x = xs[j];
						double y = ys[j];
						// A point outside any supplied bound is dropped on both axes; a null bound
						// imposes no limit.
						if (minX != null && x < minX)
						{
							continue;
						}
						if (maxX != null && x > maxX)
						{
							continue;
						}
						if (minY != null && y < minY)
						{
							continue;
						}
						if (maxY != null && y > maxY)
						{
							continue;
						}
						// NaN is checked separately for each axis, so a point with a NaN X can
						// still widen the Y range.
						if (!DoubleHelper.isNaN(x))
						{
							// The first non-NaN value seeds both min and max. After that, else-if
							// is enough because a value cannot be both above max and below min.
							// For X values 3, 1, 5: min=max=3, then min=1, then max=5.
							if (bounds.minX == null)
							{
								bounds.minX = x;
								bounds.maxX = x;
							}
							else
							{
								double currentMaxX = bounds.maxX != null ? (double)bounds.maxX : 0;
								double currentMinX = bounds.minX != null ? (double)bounds.minX : 0;
								if (x > currentMaxX)
								{
									bounds.maxX = x;
								}
								else if (x < currentMinX)
								{
									bounds.minX = x;
								}
							}
						}
						if (!DoubleHelper.isNaN(y))
						{
							if (bounds.minY == null)
							{
								bounds.minY = y;
								bounds.maxY = y;
							}
							else
							{
								double currentMaxY = bounds.maxY != null ? (double)bounds.maxY : 0;
								double currentMinY = bounds.minY != null ? (double)bounds.minY : 0;
								if (y > currentMaxY)
								{
									bounds.maxY = y;
								}
								else if (y < currentMinY)
								{
									bounds.minY = y;
								}
							}
						}
					}
				}
			}
			// If no point qualified, all bounds stay null.
			return bounds;
		}
		public AnnotationOverlayRangeProvider(IAnnotationParent parent)
		{
			annotationParent = parent;
		}
	}
}
