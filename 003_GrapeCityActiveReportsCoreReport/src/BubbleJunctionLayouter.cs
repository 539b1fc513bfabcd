/*
 * Picks where a bubble-shaped donut label joins its connecting line. With DonutAttachmentInfo2,
 * the left and right points at the vertical middle of the label box are transformed; the one
 * farthest along the x direction (reversed when it points inside) wins, and its index sets the
 * shape's pointer type. Other attachment info resets the pointer type from a loaded value and uses
 * the transformed box center.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	class BubbleJunctionLayouter : JunctionLayouter
	{
		private readonly BubblePointerShape _shape;
		#region Constructor

		public BubbleJunctionLayouter(IPieDataLabel option, BubblePointerShape shape)
		{
			_shape = shape;
		}
		#endregion

		#region JunctionLayouter members

		public IPoint _getJunction(IMatrix transform, PointAttachmentInfo attachmentInfo)
		{
			var box = _shape.GetBox();
			if (attachmentInfo is DonutAttachmentInfo2)
			{
				var transformCallout = PointTransforms._transformPoints(transform, GetCalloutPoints(box));
				if ((attachmentInfo as DonutAttachmentInfo2).xDirIsInside)
					return FindFarthestPoint(transformCallout, (attachmentInfo as DonutAttachmentInfo2).xDir.reverse()).point();
				return FindFarthestPoint(transformCallout, (attachmentInfo as DonutAttachmentInfo2).xDir).point();
			}

			_shape._setPointerType((BubblePointerType)ChartDataLoader.GetIntValue(3));
			return PointTransforms._transformPoint(transform, box.center, null);
		}
		#endregion
		private List<IPoint> GetCalloutPoints(IRectangle box)
		{
			// The right callout point is pushed out past the box by this amount, for example right
			// 50 plus 8 gives x 58.
			double pointerSizeWidth = _shape.pointerSize.height;
			return new List<IPoint>() {
				new Point2D(box.Left, box.Top + box.height / 2.0),
				new Point2D(box.right + pointerSizeWidth, box.Top + box.height / 2.0) };
		}

		/// <summary>
		/// Only a strictly greater dot product replaces the running maximum, so on a tie the
		/// earlier point wins. If no product beats the loaded starting value, the result stays
		/// (0,0) and index 0 is used. The winning index plus a loaded offset selects the pointer
		/// type, so the two callout points map to consecutive types.
		/// </summary>
		private Vector2D2 FindFarthestPoint(List<IPoint> points, Vector2D2 direction)
		{
			var result = new Vector2D2(0, 0);
			var pointIndex = 0;
			var maxValue = ChartDataLoader.GetDoubleValue(33);
			var cont = 0;
			foreach (var item in (points))
			{
				var innerProduct = direction.Dot(new Vector2D2(item.X, item.Y));
				if (innerProduct > maxValue)
				{
					maxValue = innerProduct;
					cont = pointIndex;
					result.X = item.X;
					result.Y = item.Y;
				}
				++pointIndex;
			}
			_shape._setPointerTypeWithIndex(cont + ChartDataLoader.GetIntValue(3));
			return result;
		}
	}
}
