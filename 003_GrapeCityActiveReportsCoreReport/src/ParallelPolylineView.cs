/*
 * Draws one parallel series as a filled polygon through its point locations. LayoutPointViews lets
 * the base place the points, then collects the X and Y of each point view that has a location and
 * repeats one collected pair at the end. RenderContent draws those lists inside a transform. Only
 * points whose data has a raw value get a point view, and the fill comes from the palette default
 * unless the series has its own color.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelPolylineView : ParallelSeriesBase<IParallelPlotOwner, IParallelPointView, IParallelSeriesDataModel>
	{
		private List<double> xValues;
		private List<double> yValues;
		public ParallelPolylineView(IParallelPlotOwner plotView, IParallelSeriesDataModel seriesData)
			: base(plotView, seriesData)
		{
		}
		protected override void LayoutPointViews(IRenderSurface surface, IRectangle bounds, IRenderState state)
		{
			base.LayoutPointViews(surface, bounds, state);
			yValues = new List<double>();
			xValues = new List<double>();
			IParallelPointView[] pointViews = _getParallelPointViews();
			// The lists are rebuilt on every layout, so a series with no point views leaves them
			// empty and RenderContent draws nothing.
			if (pointViews.Length == 0)
			{
				return;
			}
			for (int index = ChartDataLoader.GetIntValue(0); index < pointViews.Length; index += ChartDataLoader.GetIntValue(1))
			{
				IPoint location = pointViews[index]._getLocation();
				if (location != null)
				{
					double[] xItems = new double[ChartDataLoader.GetIntValue(1)];
					xItems[ChartDataLoader.GetIntValue(0)] = location.X;
					ArrayExtensions.Push(xValues, xItems);
					double[] yItems = new double[ChartDataLoader.GetIntValue(1)];
					yItems[ChartDataLoader.GetIntValue(0)] = location.Y;
					ArrayExtensions.Push(yValues, yItems);
				}
			}
			// X and Y are repeated separately from the same index, so the two lists stay the same
			// length.
			double[] firstX = new double[ChartDataLoader.GetIntValue(1)];
			firstX[ChartDataLoader.GetIntValue(0)] = ArrayExtensions.Get(xValues, ChartDataLoader.GetIntValue(0));
			ArrayExtensions.Push(xValues, firstX);
			double[] firstY = new double[ChartDataLoader.GetIntValue(1)];
			firstY[ChartDataLoader.GetIntValue(0)] = ArrayExtensions.Get(yValues, ChartDataLoader.GetIntValue(0));
			ArrayExtensions.Push(yValues, firstY);
		}
		protected override void RenderContent(IRenderSurface surface, IRenderState state)
		{
			surface.beginTransform();
			// Drawing is skipped when no coordinates were collected, but beginTransform and
			// restoreTransform still run as a pair.
			if (yValues.Count > ChartDataLoader.GetIntValue(0) && xValues.Count > ChartDataLoader.GetIntValue(0))
			{
				ApplyStyles(surface, state);
				surface.drawPolygon(xValues, yValues, null, null);
			}
			surface.restoreTransform();
		}
		protected override IParallelPointView CreatePointView(ICategoryValue categoryValue, IParallelPointDataModel pointData)
		{
			if (pointData != null && pointData._getValue().rawValue != null)
			{
				return new ParallelPointView(this, categoryValue, pointData, null);
			}
			return null;
		}
		protected override void ApplyDefaultStyles(IStyle2 style)
		{
			// The palette default is applied first and is then replaced by the series color when
			// one is set.
			StyleBuilder._applyFill(style, _getParallelPlotView()._getDefinition()._getPaletteColorProvider()._defaultColor());
			IColor seriesColor = color;
			if (seriesColor != null)
			{
				style.Fill = seriesColor;
			}
		}
	}
}
