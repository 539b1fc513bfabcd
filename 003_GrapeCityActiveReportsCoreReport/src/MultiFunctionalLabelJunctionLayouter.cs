/*
 * Computes the junction point of a multi-functional data label's text box, in the coordinates
 * given by a transform matrix. The label option's position chooses the rule. The default position
 * uses the box center. The position whose value equals ChartDataLoader.GetIntValue(1) takes the
 * point that farthestPoint picks along the attachment's y direction, and any other position takes
 * it along the reversed direction.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class MultiFunctionalLabelJunctionLayouter: JunctionLayouter
    {
        private readonly IMultiFunctionalDataLabelOption option;

        private readonly ChartTextItem textItem;

        public MultiFunctionalLabelJunctionLayouter(IMultiFunctionalDataLabelOption labelOption, ChartTextItem labelItem)
        {
            option = labelOption;
            textItem = labelItem;
        }   

        public IPoint _getJunction(IMatrix matrix, PointAttachmentInfo attachment)
        {
            IRectangle box = textItem.GetBox();
            AnnotationPosition position = option.position;
            if (position == default(AnnotationPosition))
            {
                return PointTransforms._transformPoint(matrix, box.center, null);
            }
            // The candidates are one point on each of the top, left, right and bottom edge lines
            // of the untransformed box, transformed together before the direction test.
            List<IPoint> points = PointTransforms._transformPoints(matrix, GetEdgeMidpoints(box));
            if ((int)position == ChartDataLoader.GetIntValue(1))
            {
                return Vector2D2.farthestPoint(points, attachment.yDir).point();
            }
            return Vector2D2.farthestPoint(points, attachment.yDir.reverse()).point();
        }

        private List<IPoint> GetEdgeMidpoints(IRectangle rect)
        {
            // The order is top, left, right, bottom. Each point's x or y is offset from Left or
            // Top by the width or height divided by ChartDataLoader.GetDoubleValue(16).
            return new List<IPoint>() { new Point2D(rect.Left + rect.width / ChartDataLoader.GetDoubleValue(16), rect.Top), new Point2D(rect.Left, rect.Top + rect.height / ChartDataLoader.GetDoubleValue(16)), new Point2D(rect.right, rect.Top + rect.height / ChartDataLoader.GetDoubleValue(16)), new Point2D(rect.Left + rect.width / ChartDataLoader.GetDoubleValue(16), rect.bottom) }; 
        }
    }
}
