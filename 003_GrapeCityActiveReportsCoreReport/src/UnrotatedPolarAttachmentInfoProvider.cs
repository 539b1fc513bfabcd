/*
 * Gives annotation anchor information for donut bar points on a polar plot whose axes are not
 * swapped. For Center the anchor sits mid-ring at the slice's mid-angle; otherwise the placement
 * moves it to an angular end of the slice or to its inner or outer radius. The x and y directions
 * are built from the radial and tangent unit vectors at that angle and flipped when the relevant
 * axis scale is reversed. The last two directions are the group's axis directions at the same
 * angle.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// 点的注释布局器，辅助计算以图形的方式显示时注释的位置。
	/// </summary>
	/// <seealso cref="T:GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PointAttachmentInfo" />
	internal class UnrotatedPolarAttachmentInfoProvider : PointAttachmentAgentBase
	{
		private readonly IDonutBarPointView _polarView;

		protected IDonutBarPointView _getPolarView()
		{
			return this._polarView;
		}

		public override bool _filter(IInterfaceQuery _query)
		{
			ICartesianPlotView plotView = this._getPolarView()._getPlotView() as ICartesianPlotView;
			AxisMode _axisMode = plotView._getCartesianPlotDefinition()._getAxisMode();
			// Accepted only in Polygonal or Radial mode and only when _isSwapedAxes is not true;
			// UnrotatedPolarSeriesAttachmentInfoProvider takes the swapped case.
			if (_axisMode == AxisMode.Polygonal || _axisMode == AxisMode.Radial)
			{
				return plotView._isSwapedAxes() != true;
			}
			return false;
		}

		public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery _dataPoint)
		{
			IAnnotationPlacement annotationPlacement = this._queryInterface(_dataPoint, TextResources.DecodeText("", 63547)) as IAnnotationPlacement;

			PointAttachmentInfo result;
			if (annotationPlacement != null)
			{
				// Both placement and position are passed, and the position decides first whether
				// the placement is used at all.
				result = this._getTwoRadarPointAttachmentInfo(this._getPolarView(), annotationPlacement.placement, annotationPlacement.position);
			}
			else
			{
				result = null;
			}
			return result;
		}

		public UnrotatedPolarAttachmentInfoProvider(IDonutBarPointView _polarView1)
		{
			this._polarView = _polarView1;
		}

		private PointAttachmentInfo _getTwoRadarPointAttachmentInfo(IDonutBarPointView _polarView, Placement _placement, AnnotationPosition _position)
		{
			Vector2D2 xDir, yDir;
			if (_position == AnnotationPosition.Center)
			{
				double angle = _polarView._getStartAngle() + _polarView._getSweep() / 2.0;
				bool reversed = (_polarView._getCartesianSeriesView()._getCartesianGroupView()._verticalAxisView() as IRadialAxisLayout)._scaleModel._getReversed();
				// With the vertical scale not reversed, xDir points inward along the radius and
				// yDir along the tangent; a reversed scale flips both, so xDir points outward and
				// yDir against the tangent.
				if (!reversed)
				{
					xDir = new Vector2D2(MathHelper.cos(angle), MathHelper.sin(angle)).reverse();
					yDir = new Vector2D2(MathHelper.cos(angle + MathHelper.PI / 2.0), MathHelper.sin(angle + MathHelper.PI / 2.0));
				}
				else
				{
					xDir = new Vector2D2(MathHelper.cos(angle), MathHelper.sin(angle));
					yDir = new Vector2D2(MathHelper.cos(angle + MathHelper.PI / 2.0), MathHelper.sin(angle + MathHelper.PI / 2.0)).reverse();
				}
				double innerRadius = _polarView._getInnerRadius();
				double radius = _polarView._getRadius();
				// Mid-ring level, e.g. inner radius 30 and outer radius 90 give 30 + 60/2 = 60.
				double level = innerRadius + (radius - innerRadius) / 2.0;
				IPoint point = _polarView._getPointCoordOnDonutShape(angle, level);
				AxisDirections autoDirection = ChartGeometryHelpers._getXYDirection(_polarView._getCartesianSeriesView()._getCartesianGroupView(), angle);
				return new PointAttachmentInfo(point, xDir, yDir, autoDirection.xDir, autoDirection.yDir);
			}
			// Inside and every other non-Center position are placed by the placement alone.
			return this._getOffsetRadarPointAttachmentInfo(_polarView, _placement);
		}

		private PointAttachmentInfo _getOffsetRadarPointAttachmentInfo(IDonutBarPointView _polarView, Placement _placement)
		{
			Vector2D2 xDir, yDir;
			IPoint point;
			double angle;
			// Auto, Top and Bottom move the anchor along the angle to one end of the slice; Left
			// and Right move it along the radius.
			if (_placement == Placement.Auto || _placement == Placement.Top || _placement == Placement.Bottom)
			{
				// Bottom leaves toEnd false, and Auto takes it from the point's sign, so a
				// positive point goes the same way as Top.
				bool toEnd = _placement == Placement.Top;
				if (_placement == Placement.Auto)
				{
					toEnd = _polarView._isPositive();
				}
				bool verticalReversed = (_polarView._getCartesianSeriesView()._getCartesianGroupView()._verticalAxisView() as IRadialAxisLayout)._scaleModel._getReversed();
				// The sweep end is chosen when the scale is unreversed and toEnd is true, or when
				// it is reversed and toEnd is false. E.g. Top on an unreversed scale gives start +
				// sweep, and Top on a reversed scale gives the start angle.
				if (!verticalReversed == toEnd)
				{
					angle = _polarView._getStartAngle() + _polarView._getSweep();
					xDir = new Vector2D2(MathHelper.cos(angle), MathHelper.sin(angle)).reverse();
					yDir = new Vector2D2(MathHelper.cos(angle + MathHelper.PI / 2.0), MathHelper.sin(angle + MathHelper.PI / 2.0));
				}
				else
				{
					angle = _polarView._getStartAngle();
					xDir = new Vector2D2(MathHelper.cos(angle), MathHelper.sin(angle));
					yDir = new Vector2D2(MathHelper.cos(angle + MathHelper.PI / 2.0), MathHelper.sin(angle + MathHelper.PI / 2.0)).reverse();
				}
				// At either end the anchor lies mid-ring, halfway between the inner and outer
				// radius.
				point = _polarView._getPointCoordOnDonutShape(angle, (_polarView._getInnerRadius() + _polarView._getRadius()) / 2.0);
			}
			else
			{
				angle = _polarView._getStartAngle() + _polarView._getSweep() / 2.0;
				// With an unreversed horizontal scale, Right (toInner false) takes the outer
				// radius and Left takes the inner one; a reversed scale swaps them.
				bool toInner = _placement == Placement.Left;
				double level = _polarView._getInnerRadius();
				bool horizontalReversed = (_polarView._getCartesianSeriesView()._getCartesianGroupView()._horizontalAxisView() as IRadialAxisLayout)._scaleModel._getReversed();
				if (!horizontalReversed != toInner)
				{
					level = _polarView._getRadius();
					xDir = new Vector2D2(MathHelper.cos(angle + MathHelper.PI / 2.0), MathHelper.sin(angle + MathHelper.PI / 2.0));
					yDir = new Vector2D2(MathHelper.cos(angle), MathHelper.sin(angle));
				}
				else
				{
					// At the inner radius both directions are reversed, so yDir points toward the
					// center.
					xDir = new Vector2D2(MathHelper.cos(angle + MathHelper.PI / 2.0), MathHelper.sin(angle + MathHelper.PI / 2.0)).reverse();
					yDir = new Vector2D2(MathHelper.cos(angle), MathHelper.sin(angle)).reverse();
				}
				point = _polarView._getPointCoordOnDonutShape(angle, level);
			}
			// The auto directions use the same angle as the anchor, whichever branch set it.
			AxisDirections axisOrientationDirection = ChartGeometryHelpers._getXYDirection(_polarView._getCartesianSeriesView()._getCartesianGroupView(), angle);
			return new PointAttachmentInfo(point, xDir, yDir, axisOrientationDirection.xDir, axisOrientationDirection.yDir);
		}
	}
}
