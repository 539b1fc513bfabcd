/*
 * Finds where a plain text donut label joins its connecting line. For DonutAttachmentInfo2, it
 * transforms the left and right midpoints of the text box and picks the one farthest along the x
 * direction, reversed when that direction points inside. For other attachment info, it returns the
 * transformed box center.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	class FarthestPointJunctionLayouter : JunctionLayouter
	{
		private readonly ChartTextItem _textItem;
		#region Constructor

		public FarthestPointJunctionLayouter(IPieDataLabel option, ChartTextItem textItem)
		{
			_textItem = textItem;
		}
		#endregion

		#region JunctionLayouter members

		public IPoint _getJunction(IMatrix transform, PointAttachmentInfo attachmentInfo)
		{
			var box = _textItem.GetBox();
			if (attachmentInfo is DonutAttachmentInfo2)
			{
				var transformCallout = PointTransforms._transformPoints(transform, GetCalloutPoints(box));
				if ((attachmentInfo as DonutAttachmentInfo2).xDirIsInside)
					return Vector2D2.farthestPoint(transformCallout, (attachmentInfo as DonutAttachmentInfo2).xDir.reverse()).point();
				return Vector2D2.farthestPoint(transformCallout, (attachmentInfo as DonutAttachmentInfo2).xDir).point();
			}

			return PointTransforms._transformPoint(transform, box.center, null);
		}
		#endregion
		/// <summary>
		/// Both points sit at the box's vertical middle. The right one gets no pointer width added,
		/// unlike the bubble layouter.
		/// </summary>
		private List<IPoint> GetCalloutPoints(IRectangle box)
		{
			return new List<IPoint>() {
				new Point2D(box.Left, box.Top + box.height / 2.0),
				new Point2D(box.right, box.Top + box.height / 2.0) };
		}
	}
}
