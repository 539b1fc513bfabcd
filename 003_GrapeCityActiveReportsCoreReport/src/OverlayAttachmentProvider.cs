/*
 * Places annotations on a single symbol point of a series in Polygonal or Radial charts. _filter
 * limits the agent to those axis modes. pointAttachmentInfo reads the placement from the query and
 * hands its position to BuildAnnotationAttachment, which orients the annotation along the line
 * from the plot center to the point's bounds center. _onAttached registers each attached overlay
 * view with the point view's overlay item list.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class OverlayAttachmentProvider : PointAttachmentAgentBase
	{
		private readonly ISymbolPointView pointView;

		protected ISymbolPointView GetSeriesView()
		{
			return this.pointView;
		}

		/// <summary>
		/// Accepts the query only when the plot's axis mode is Polygonal or Radial; every other
		/// mode rejects it.
		/// </summary>
		public override bool _filter(IInterfaceQuery query)
		{
			AxisMode axisMode = this.GetSeriesView()._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
			if (axisMode != AxisMode.Polygonal)
			{
				return axisMode == AxisMode.Radial;
			}
			return true;
		}

		/// <summary>
		/// Returns null when the query yields no IAnnotationPlacement.
		/// </summary>
		public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery query)
		{
			IAnnotationPlacement placement = base._queryInterface(query, "VIQSRH8BcypjJ10z7S8v/uWfhLo") as IAnnotationPlacement;
			if (placement != null)
			{
				return this.BuildAnnotationAttachment(this.GetSeriesView(), placement.position);
			}
			return null;
		}

		public OverlayAttachmentProvider(ISymbolPointView view)
		{
			this.pointView = view;
		}

		public override void _onAttached(IOverlayView2 view)
		{
			// Appends the attached overlay to the list returned by _overlayItemViews.
			List<IOverlayView2> views = this.GetSeriesView()._overlayItemViews();
			IOverlayView2[] array = new IOverlayView2[1];
			array[0] = view;
			ArrayExtensions.Push<IOverlayView2>(views, array);
		}

		/// <summary>
		/// Starts from a default with no point and horizon/vertical directions. Returns null if the
		/// point has no bounding rectangle, and returns that default unchanged outside the
		/// Polygonal and Radial modes.
		/// </summary>
		protected PointAttachmentInfo BuildAnnotationAttachment(ICartesianPointView view, AnnotationPosition position)
		{
			PointAttachmentInfo info = new PointAttachmentInfo(null, Vector2D2.horizon(), Vector2D2.vertical(), Vector2D2.horizon(), Vector2D2.vertical());
			IRectangle bounds = view._getBoundingRectangle();
			if (bounds == null)
			{
				return null;
			}
			ICartesianPlotView plotView = view._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView();
			AxisMode axisMode = plotView._getCartesianPlotDefinition()._getAxisMode();
			if (axisMode != AxisMode.Polygonal && axisMode != AxisMode.Radial)
			{
				return info;
			}
			IPoint plotCenter = plotView._getCenter();
			IPoint pointCenter = bounds.center;
			Vector2D2 direction;
			Vector2D2 perpendicular;
			// When the point sits exactly on the plot center there is no radial direction, so the
			// middle of the radial axis sweep is used. A start angle of 0 with a sweep of PI gives
			// angle PI/2.
			if (pointCenter.equalsWith(plotCenter))
			{
				IRadialAxisLayout radialAxis = view._getCartesianSeriesView()._getCartesianGroupView()._verticalAxisView() as IRadialAxisLayout;
				double angle = radialAxis._startAngle() + radialAxis._sweep / 2.0;
				perpendicular = new Vector2D2(MathHelper.cos(angle + MathHelper.PI / 2.0), MathHelper.sin(angle + MathHelper.PI / 2.0));
				direction = new Vector2D2(MathHelper.cos(angle), MathHelper.sin(angle));
			}
			else
			{
				direction = new Vector2D2(pointCenter.X - plotCenter.X, pointCenter.Y - plotCenter.Y);
				perpendicular = Vector2D2.getPerp(direction, false);
			}
			// Outside and Inside shift the point half the bounds height away from or toward the
			// center along the radial direction. Positions not listed here leave the point null.
			switch (position)
			{
			case AnnotationPosition.Center:
				info.point = pointCenter.clone();
				break;
			case AnnotationPosition.Outside:
				info.point = Vector2D2.endPoint(pointCenter, direction, bounds.height / 2.0);
				break;
			case AnnotationPosition.Inside:
				info.point = Vector2D2.endPoint(pointCenter, direction, -bounds.height / 2.0);
				break;
			}
			// The annotation's y axis follows the radial direction and its x axis the
			// perpendicular. The offset directions come from _getXYDirection, using the angle
			// between the radial direction and the horizon.
			info.xDir = perpendicular;
			info.yDir = direction;
			double horizonAngle = Vector2D2.angle(direction, Vector2D2.horizon());
			AxisDirections directions = ChartGeometryHelpers._getXYDirection(view._getCartesianSeriesView()._getCartesianGroupView(), horizonAngle);
			info.xOffsetDir = directions.xDir;
			info.yOffsetDir = directions.yDir;
			return info;
		}
	}
}
