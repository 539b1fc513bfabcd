/*
 * Gives annotation anchor information for a rectangular cartesian point, and applies only when the
 * plot's axis mode is neither Polygonal nor Radial. pointAttachmentInfo reads the data point's
 * IAnnotationPlacement and, if it is present, picks an anchor on the point's bounding box and a
 * pair of directions from the placement. Center keeps the box center; other positions take the
 * edge midpoint farthest along the chosen y direction. The last two directions returned are always
 * the group's axis directions.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// 点的注释布局器，辅助计算以图形的方式显示时注释的位置。
	/// </summary>
	/// <seealso cref="T:GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends.PointAttachmentInfo" />
	internal class PointAttachmentInfoProvider<T> : PointAttachmentAgentBase where T : ICartesianPointView, IRectangleView
	{
		private readonly T _point;

		/// <summary>
		/// Point布局构造函数。
		/// </summary>
		/// <param name="_point">point定义。</param>
		public PointAttachmentInfoProvider(T _point)
		{
			this._point = _point;
		}

		/// <summary>
		/// 当前的布局器的属性是否生效过滤函数。
		/// </summary>
		/// <param name="_query">查询对象。</param>
		/// <returns>属性生效则返回true,否则返回false。</returns>
		public override bool _filter(IInterfaceQuery _query)
		{
			AxisMode _axisMode = this._point._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
			if (_axisMode == AxisMode.Polygonal)
			{
				return false;
			}
			// Both polar axis modes, Polygonal and Radial, reject this provider; every other mode
			// accepts it.
			return _axisMode != AxisMode.Radial;
		}

		/// <summary>
		/// 获取PointAttachmentInfo根据特定的数据点。
		/// </summary>
		/// <param name="_dataPoint">数据点定义。</param>
		/// <returns>AttachmentInfo数据。</returns>
		public override PointAttachmentInfo pointAttachmentInfo(IInterfaceQuery _dataPoint)
		{
			IAnnotationPlacement annotationPlacement = this._queryInterface(_dataPoint, TextResources.DecodeText("", 59192)) as IAnnotationPlacement;

			PointAttachmentInfo result;
			if (annotationPlacement != null)
			{
				result = this._getPointPointAttachmentInfo(this._point, annotationPlacement.placement, annotationPlacement.position);
			}
			else
			{
				result = null;
			}
			return result;
		}

		private PointAttachmentInfo _getPointPointAttachmentInfo(T _point, Placement _placement, AnnotationPosition _position)
		{
			IRectangle _boundingBox = _point._getRectangle();
			// A hidden point is collapsed to a zero-size box at its center, so every candidate
			// edge midpoint equals that center.
			bool flag = !_point._isVisible();
			if (flag)
			{
				_boundingBox = new Rectangle(_boundingBox.center.X, _boundingBox.center.Y, 0.0, 0.0);
			}
			AxisDirections axisOrientationAutoDirection = ChartGeometryHelpers._PointAutoDirectionBuilder((ICartesianPointView)_point);
			AxisDirections _directionInfo = ChartGeometryHelpers._getXYDirection(_point._getCartesianSeriesView()._getCartesianGroupView(), null);
			Vector2D2 xDir = null;
			Vector2D2 yDir = null;
			// Candidates are the midpoints of the top, bottom, left and right edges, in that
			// order.
			List<IPoint> candidates = new List<IPoint>
			{
				new Point2D(_boundingBox.Left + _boundingBox.width / 2.0, _boundingBox.Top),
				new Point2D(_boundingBox.Left + _boundingBox.width / 2.0, _boundingBox.bottom),
				new Point2D(_boundingBox.Left, _boundingBox.Top + _boundingBox.height / 2.0),
				new Point2D(_boundingBox.right, _boundingBox.Top + _boundingBox.height / 2.0)
			};
			IPoint point = _boundingBox.center;
			// For a non-Center position the anchor is the candidate with the largest projection
			// onto yDir; e.g. with Placement.Top the edge midpoint farthest along
			// Vector2D2.vertical() wins.
			if (_position != AnnotationPosition.Center)
			{
				switch (_placement)
				{
				case Placement.Auto:
					// For Auto, each direction taken from the point itself wins, and the group's
					// axis direction fills in only where that one is null.
					xDir = (axisOrientationAutoDirection.xDir != null) ? axisOrientationAutoDirection.xDir : _directionInfo.xDir;
					yDir = (axisOrientationAutoDirection.yDir != null) ? axisOrientationAutoDirection.yDir : _directionInfo.yDir;
					break;
				case Placement.Top:
					yDir = Vector2D2.vertical();
					xDir = Vector2D2.horizon();
					break;
				case Placement.Left:
					// Left and Right turn the frame: yDir points sideways and xDir runs along the
					// vertical.
					yDir = new Vector2D2(-1.0, 0.0);
					xDir = Vector2D2.vertical();
					break;
				case Placement.Right:
					yDir = Vector2D2.horizon();
					xDir = new Vector2D2(0.0, 1.0);
					break;
				case Placement.Bottom:
					yDir = new Vector2D2(0.0, 1.0);
					xDir = new Vector2D2(-1.0, 0.0);
					break;
				}
				point = Vector2D2.farthestPoint(candidates, yDir).point();
			}
			else
			{
				// Center keeps the box center as the anchor but resolves its directions the same
				// way as Placement.Auto.
				xDir = (axisOrientationAutoDirection.xDir != null) ? axisOrientationAutoDirection.xDir : _directionInfo.xDir;
				yDir = (axisOrientationAutoDirection.yDir != null) ? axisOrientationAutoDirection.yDir : _directionInfo.yDir;
			}
			return new PointAttachmentInfo(point, xDir, yDir, _directionInfo.xDir, _directionInfo.yDir);
		}
	}
}
