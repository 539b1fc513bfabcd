/*
 * A radial point label view that exposes its text position and rotation angle, and holds settable
 * line points, text location and angle. It builds rotated label rectangles either from a goal, an
 * anchor, an angle and a distance, or from a point, a margin and a flip flag. Measuring takes a
 * surface and a reference size.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IRadialLabelView : IPointLabelView, ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding
	{
		TextPosition _position();

		double _getRotateAngle();

		List<IPoint> linePoints { get; set; }

		void _setTextLocation(IPoint tl);

		void _setTextAngle(double? ta);

		double getConnectingLineWidth();

		RotatedShape getDefaultLabelRectangle(TextPosition goal, IPoint at, double angle,
			double distance, ISize padding);

		RotatedShape _getOutsideLabelRectangleByPoint(IPoint p, IPoint margin, ISize padding,
			bool isFlipped);

		DataLabelOptions2 __option { get; }

		IMeasureInfo _measure(IRenderSurface ctx, ISize refSize);
	}
}
