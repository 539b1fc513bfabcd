/*
 * Draws one category-axis gridline as a straight segment between two fixed points. Rendering
 * applies the default major or minor line style, then the gridline style, then the matching style
 * option, in that order. It then draws the line inside a group named for major or minor.
 * _unvisualizeGridline hides the segment when its start coordinate equals a label position. The
 * hit-test area is a band along the segment that is at least 6 units thick.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System;
	using System.Collections.Generic;

	internal class GridlineSegmentY : GridLineElement
	{
		private readonly IPoint startPoint;

		private readonly IPoint endPoint;

		public GridlineSegmentY(IAxisView axis, double position, bool isMajor, IPoint sp, IPoint ep) : base(axis, position, isMajor)
		{
			startPoint = sp;
			endPoint = ep;
		}

		public override void _unvisualizeGridline(List<double> labelPositions)
		{
			// This compares X for horizontal orientation and Y otherwise, using exact double
			// equality through IndexOf.
			double valueInPerpendicularOrientation = orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal ? startPoint.X : startPoint.Y;
			if (labelPositions.IndexOf(valueInPerpendicularOrientation) != -1)
				_visible = false;
		}

		protected override IShape _shape()
		{
			List<IPoint> points = new List<IPoint>
			{
				startPoint, endPoint
			};
			return new PolylineShape(points, strokeWidth);
		}

		protected override ShapeBase _hitTestShape()
		{
			// For example, strokeWidth 2 gives a band 6 wide, centred on the midpoint, as tall as
			// the vertical span, with no rotation. The width and height are swapped relative to
			// GridlineSegmentX.
			var lineWidth = strokeWidth < 6 ? 6 : strokeWidth;
			return new RotatedShape((startPoint.X + endPoint.X) / 2, (startPoint.Y + endPoint.Y) / 2, lineWidth, Math.Abs(startPoint.Y - endPoint.Y), 0);

		}

		protected override void RenderContent(IRenderSurface graphic, IRenderState context)
		{
			// beginTransform and restoreTransform bracket all the style changes and drawing, so
			// the two calls must stay paired.
			graphic.beginTransform();
			StyleBuilder._clearStyle(graphic);
			var gridlineId = isMajor ? "ActiveReports_Chart_CategoryAxis_MajorGridline" : "ActiveReports_Chart_CategoryAxis_MinorGridline";
			if (isMajor)
			{
				StyleBuilder._applyStyle(graphic, GetDefaultMajorLineStyle());
				ApplyGridlineStyle(graphic);
				ChartOptionConverter._applyLineStyleFromStyleOption(graphic, GetMajorGridStyle());
			}
			else
			{
				StyleBuilder._applyStyle(graphic, GetDefaultMinorLineStyle());
				ApplyGridlineStyle(graphic);
				ChartOptionConverter._applyLineStyleFromStyleOption(graphic, GetMinorGridStyle());
			}

			RenderCallback gridlineCapability = new RenderCallback(DrawGridline);

			// The group id tags the output. DrawGridline runs as the callback that emits the
			// actual line.
			graphic.drawGroup(gridlineId, null, null, gridlineCapability);
			graphic.restoreTransform();

		}

		private void DrawGridline(IRenderSurface graphic)
		{
			graphic.drawLine(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, null, null);
		}
	}
}
