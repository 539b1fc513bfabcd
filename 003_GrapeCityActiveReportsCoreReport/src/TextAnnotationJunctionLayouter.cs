/*
 * Finds where a bubble label's pointer joins its data point and sets the bubble's pointer type to
 * match. _getJunction transforms candidate points on the bubble's box with the given matrix. It
 * then picks the candidate farthest along the attachment's y direction, or against it, depending
 * on the annotation position. Center skips the search, uses the transformed box center and sets
 * the pointer type to None.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TextAnnotationJunctionLayouter : JunctionLayouter
	{
		private readonly IPieDataLabel _annotation;

		private readonly BubblePointerShape _textElement;

		public TextAnnotationJunctionLayouter(IPieDataLabel _annotation, BubblePointerShape _textElement)
		{
			this._annotation = _annotation;
			this._textElement = _textElement;
		}

		public IPoint _getJunction(IMatrix _transform, PointAttachmentInfo _attachmentInfo)
		{
			IRectangle borderBox = this._textElement.GetBox();
			AnnotationPosition position = this._annotation.position;
			bool flag = position == AnnotationPosition.Center;
			IPoint point;
			if (flag)
			{
				this._textElement._setPointerType(BubblePointerType.None);
				point = PointTransforms._transformPoint(_transform, borderBox.center, null);
			}
			else
			{
				List<IPoint> source = PointTransforms._transformPoints(_transform, this._getJunctionCandidatePositions(borderBox));
				// Inside searches along yDir; Outside and any other non-Center position search
				// along the reversed yDir.
				bool flag2 = position == AnnotationPosition.Inside;
				if (flag2)
				{
					point = this._getFarthestPoint(source, _attachmentInfo.yDir).point();
				}
				else
				{
					point = this._getFarthestPoint(source, _attachmentInfo.yDir.reverse()).point();
				}
			}
			return point;
		}

		private List<IPoint> _getJunctionCandidatePositions(IRectangle _borderBox)
		{
			// The bottom and right candidates are moved outward by the pointer's height, while the
			// top and left candidates lie on the box edge. The list order sets the index passed to
			// _setPointerTypeWithIndex.
			double height = this._textElement.pointerSize.height;
			return new List<IPoint>
			{
				new Point2D(_borderBox.Left + _borderBox.width / 2.0, _borderBox.bottom + height),
				new Point2D(_borderBox.Left + _borderBox.width / 2.0, _borderBox.Top),
				new Point2D(_borderBox.Left, _borderBox.Top + _borderBox.height / 2.0),
				new Point2D(_borderBox.right + height, _borderBox.Top + _borderBox.height / 2.0)
			};
		}

		private Vector2D2 _getFarthestPoint(List<IPoint> _pointList, Vector2D2 _touchDir)
		{
			// The running maximum starts from a value loaded from ChartDataLoader, and only
			// strictly larger dot products replace it, so ties keep the earlier candidate.
			double num = ChartDataLoader.GetDoubleValue(33);
			Vector2D2 result = new Vector2D2(0.0, 0.0);
			int num2 = 0;
			for (int i = 0; i < _pointList.Count; i++)
			{
				IPoint pointF = ArrayExtensions.Get<IPoint>(_pointList, i);
				double num3 = _touchDir.Dot(new Vector2D2(pointF.X, pointF.Y));
				bool flag = num3 > num;
				if (flag)
				{
					result.X = pointF.X;
					num = num3;
					num2 = i;
					result.Y = pointF.Y;
				}
			}
			// If no candidate beats the starting value, the result stays (0, 0) and index 0 sets
			// the pointer type.
			this._textElement._setPointerTypeWithIndex(num2);
			return result;
		}
	}
}
