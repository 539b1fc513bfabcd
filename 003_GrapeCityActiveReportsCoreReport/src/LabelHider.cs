/*
 * Hides some data labels on crowded charts by setting each label's visible flag. It does nothing
 * when there are fewer than ten labels or the first label's position value is 1. Bar views
 * accepted by ShouldHideOverlapping get a greedy overlap pass and stop there. Other views that
 * pass the axis-mode and sunburst checks have their labels sorted into angular buckets around the
 * plot centre, and crowded buckets keep only their first labels.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LabelHider
	{
		public static void hideSomeLabels(IPlotViewBase plotView, List<LabelLayout3> labels)
		{
			if (((labels.Count < 10)))
			{
				return;
			}

			if (((int)(labels[0].label.option.position) == 1))
			{
				return;
			}

			if (((object)(plotView) is IBarSeriesView))
			{
				if (ShouldHideOverlapping(((IBarSeriesView)(object)(plotView))))
				{
					// Greedy pass in list order, so earlier labels win: a label stays visible only
					// if its shape meets none of the labels already kept. Labels without a shape
					// are left unchanged.
					var shownLabels = new List<LabelLayout3>();
					foreach (var label in labels)
					{
						var labelShape = label.shape();
						if (((labelShape != null)))
						{
							var hasOverlap = false;
							foreach (var shown in shownLabels)
							{
								if (((GeometryUtils._whetherIntersect(shown.shape(), labelShape))))
								{
									hasOverlap = true;
								}

							}

							if (((hasOverlap)))
							{
								label.visible = false;
							}

							else
							{
								ArrayExtensions.Push<LabelLayout3>(shownLabels, new LabelLayout3[] { label });
								label.visible = true;
							}

						}

					}

					return;
				}

			}

			var labelArea = 0.0;
			foreach (var label in labels)
			{
				var shape = label.shape();
				if (((shape != null)))
				{
					// Adds the mean of each shape's width and height, so a 30 by 10 shape adds 20.
					// Labels without a shape add nothing but still count in the division below.
					labelArea = ((labelArea) + (((shape.Size.width) + (shape.Size.height))/2));
				}

			}

			var labelAverageArea = ((labelArea)/(labels.Count));
			var center = plotView._rectangle().center;
			var axisMode = plotView._getDefinition()._plotConfigOption.axisMode;
			double radius = MathHelper.smaller((plotView._rectangle().width), (plotView._rectangle().height))/2;
			if (((object)(plotView) is ICartesianPlotView))
			{
				if (((((int)(axisMode) == 3)) || (((int)(axisMode) == 1))))
				{
					var xAxisView = ((ICartesianPlotView)(object)(plotView))._xAxisView();
					radius = ((object)(xAxisView) as IRadialAxisLayout)._radius;
				}

			}

			// Estimates how many labels fit around the circumference, capped at 10. Radius 100 and
			// an average of 80 give 628.3 / 80 ≈ 7.85, while an average of 0 gives infinity and so
			// 10.
			var labelCount = MathHelper.smaller(((MathHelper.PI*2)*(radius))/labelAverageArea, 10);
			if ((!((object)(plotView) is ICartesianPlotView)) || ((((int)(axisMode) != 3)) && (((int)(axisMode) != 1))))
			{
				// Outside axis mode 3 or 1, only a view that is both IHierarchicalPlotView and
				// ISunburstPlotView goes on; the rest return with visibility unchanged.
				if ((!((object)(plotView) is IHierarchicalPlotView)) || (!((object)(plotView) is ISunburstPlotView)))
				{
					return;
				}

			}

			var siblings = labelCount;
			var lines = new List<List<LabelLayout3>>();
			var sectorAngle = ((MathHelpers.TwoPi)/(siblings));
			foreach (var label in labels)
			{
				var labelCenter = label.lineStart();
				if (((labelCenter != null)))
				{
					label.visible = true;
				}

				else
				{
					continue;
				}

				// The bucket index is the floored angle from the centre to the label's line start
				// divided by the sector angle. Missing buckets up to that index are filled with
				// empty lists.
				var lineIndex = ((int)(MathHelper.floor(((Vector2D2.angle(Vector2D2.pointSub(center, labelCenter), Vector2D2.horizon()))/(sectorAngle)))));
				if (((lineIndex >= lines.Count)))
				{
					for (var i = ((lines.Count)); ((i <= lineIndex)); i += 1)
					{
						ArrayExtensions.Push<List<LabelLayout3>>(lines, new List<LabelLayout3>[] { new List<LabelLayout3>() });
					}

				}

				else if (((lines[lineIndex] == null)))
				{
					lines[lineIndex] = new List<LabelLayout3>();
				}

				ArrayExtensions.Push<LabelLayout3>(lines[lineIndex], new LabelLayout3[] { label });
			}

			// Each null bucket raises hideStep. The next bucket with two or more labels then keeps
			// 1 + ceil(hideStep * 1.5) labels instead of one, so two null buckets give 1 + 3 = 4,
			// and hideStep is reset.
			var hideStep = 0.0;
			for (var i = 0; ((i < lines.Count)); i += 1)
			{
				var labelsInOneLine = lines[i];
				if (((labelsInOneLine != null)) && ((labelsInOneLine.Count > 1)))
				{
					var start = 1.0;
					if (((hideStep > 0)))
					{
						start = ((start) + (((MathHelper.ceil((hideStep)*(1.5))))));
						hideStep = 0;
					}

					for (var j = start; ((j < labelsInOneLine.Count)); j += 1)
					{
						ArrayExtensions.Get<LabelLayout3>(labelsInOneLine, j).visible = false;
					}

				}

				else
				{
					if (((labelsInOneLine == null)))
					{
						hideStep = ((hideStep) + (1));
					}

				}

			}

		}

		/// <summary>
		/// Returns true only in axis mode 3 or 1. With swapped axes it needs stacked bars on a
		/// single x dimension; without swapped axes it needs the opposite.
		/// </summary>
		static bool ShouldHideOverlapping(IBarSeriesView barView)
		{
			var axisMode = barView._getDefinition()._plotConfigOption.axisMode;
			if (((((int)(axisMode) == 3)) || (((int)(axisMode) == 1))))
			{
				if (((barView._isSwapedAxes())))
				{
					return ((barView._isStack()) && ((barView._xAxisView()._getDimensions().Count) == (1)));
				}

				return !((barView._isStack()) && ((barView._xAxisView()._getDimensions().Count) == (1)));
			}

			return false;
		}
	}
}
