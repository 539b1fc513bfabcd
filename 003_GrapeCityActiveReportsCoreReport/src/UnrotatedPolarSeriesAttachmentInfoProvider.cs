/*
 * Gives annotation anchor information for donut bar points on a polar plot with swapped axes. The
 * anchor lies on the slice's mid-angle at a radius chosen by the annotation position and is found
 * through the view's _getPointCoordOnDonutShape. The placement is not used. Both the own and the
 * auto directions are the group's axis directions at that angle.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// 点的注释布局器，辅助计算以图形的方式显示时注释的位置。
	/// </summary>
	/// <seealso cref="T:GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PointAttachmentInfo" />
	internal class UnrotatedPolarSeriesAttachmentInfoProvider : PointAttachmentAgentBase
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
			if (_axisMode == AxisMode.Polygonal || _axisMode == AxisMode.Radial)
			{
				// Accepted only in Polygonal or Radial mode when _isSwapedAxes is true, the
				// opposite of UnrotatedPolarAttachmentInfoProvider.
				return plotView._isSwapedAxes();
			}
			return false;
		}

		public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery _dataPoint)
		{
			IAnnotationPlacement annotationPlacement = this._queryInterface(_dataPoint, TextResources.DecodeText("", 62215)) as IAnnotationPlacement;

			PointAttachmentInfo result;
			if (annotationPlacement != null)
			{
				result = this._getTwoRadarSeriesAttachmentInfo(this._getPolarView(), annotationPlacement.position);
			}
			else
			{
				result = null;
			}
			return result;
		}

		public UnrotatedPolarSeriesAttachmentInfoProvider(IDonutBarPointView _polarView1)
		{
			this._polarView = _polarView1;
		}

		private PointAttachmentInfo _getTwoRadarSeriesAttachmentInfo(IDonutBarPointView _polarView, AnnotationPosition _position)
		{
			// Mid-angle of the slice, e.g. a start of PI/2 and a sweep of PI give PI.
			double angle = _polarView._getStartAngle() + _polarView._getSweep() / 2.0;
			double level;
			if (_position == AnnotationPosition.Center)
			{
				double innerRadius = _polarView._getInnerRadius();
				double radius = _polarView._getRadius();
				// Center uses the middle of the ring, e.g. inner radius 20 and outer radius 80
				// give 20 + 60/2 = 50.
				level = innerRadius + (radius - innerRadius) / 2.0;
			}
			else
			{
				if (_position == AnnotationPosition.Inside)
				{
					level = _polarView._getInnerRadius();
				}
				else
				{
					// Outside and any other position that is neither Center nor Inside take the
					// outer radius.
					level = _polarView._getRadius();
				}
			}

			IPoint point = _polarView._getPointCoordOnDonutShape(angle, level);
			AxisDirections axisOrientationDirection = ChartGeometryHelpers._getXYDirection(_polarView._getCartesianSeriesView()._getCartesianGroupView(), angle);
			// The same xDir and yDir are passed twice, so the label's own frame matches the axis
			// frame.
			return new PointAttachmentInfo(point, axisOrientationDirection.xDir, axisOrientationDirection.yDir, axisOrientationDirection.xDir, axisOrientationDirection.yDir);
		}
	}
}
