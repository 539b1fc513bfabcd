/*
 * Chooses where a bubble-shaped data label connects to its bar. With centered vertical alignment
 * it turns off the bubble's pointer and returns the transformed box center. Otherwise it builds
 * four candidate points around the bubble box and maps them through the matrix. It then keeps the
 * one reaching farthest along the attachment's y direction, or the reversed direction when
 * alignment is not Top. The chosen candidate's index tells the bubble which pointer to draw, so
 * the candidate order and the pointer indices must stay in step.
 */
using System.Collections.Generic;
using G = GrapeCity.ActiveReports.Core.M;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class BubbleLabelJunctionLayouter : JunctionLayouter
    {
        private readonly IBarDataLabel _dataLabelOption;
        private readonly BubblePointerShape _junctionLayouter;

        public BubbleLabelJunctionLayouter(IBarDataLabel a, BubblePointerShape b)
        {
            _dataLabelOption = a;
            _junctionLayouter = b;
        }

        /// <summary>
        /// The box is in the bubble's local space, so every returned point is first mapped through
        /// matrix a.
        /// </summary>
        public IPoint _getJunction(IMatrix a, PointAttachmentInfo b)
        {
            var box = _junctionLayouter.GetBox();
            if (_dataLabelOption.vAlign == GrapeCity.DataVisualization.Options.VAlign.Center)
            {
                // A centered label sits on the bar itself, so no pointer is drawn.
                _junctionLayouter._setPointerType(BubblePointerType.None);
                return PointTransforms._transformPoint(a, box.center, null);
            }

            var junctions = PointTransforms._transformPoints(a, _getJunctions(box));
            if (_dataLabelOption.vAlign == GrapeCity.DataVisualization.Options.VAlign.Top)
            {
                return _getMinDistJunction(junctions, b.yDir).point();
            }

            return _getMinDistJunction(junctions, b.yDir.reverse()).point();
        }

        /// <summary>
        /// Candidates in order are bottom-center, top-center, left-middle and right-middle; only
        /// bottom and right are pushed out by the pointer height.
        /// </summary>
        private List<IPoint> _getJunctions(IRectangle valueBox)
        {
            var box = valueBox;
            var bubblePointerHeight = _junctionLayouter.pointerSize.height;
            return new List<IPoint>
            {
                new Point2D(box.Left + box.width / 2, box.bottom + bubblePointerHeight),
                new Point2D(box.Left + box.width / 2, box.Top),
                new Point2D(box.Left, box.Top + box.height / 2),
                new Point2D(box.right + bubblePointerHeight, box.Top + box.height / 2)
            };
        }

        /// <summary>
        /// Returns the candidate with the largest dot product with dir. With dir (0,1) and
        /// candidate y values 50, 0, 25 and 25, index 0 wins. Because the test is strict, ties keep
        /// the earliest index.
        /// </summary>
        private Vector2D2 _getMinDistJunction(List<IPoint> junctions, Vector2D2 dir)
        {
            var point = new Vector2D2(0, 0);
            int num = 0, maxDistIndex = 0;
            double maxDist = double.MinValue;
            for (; num < junctions.Count; num++)
            {
                var junction = junctions[num];
                var dist = dir.Dot(new Vector2D2(junction.X, junction.Y));
                if (dist > maxDist)
                {
                    maxDistIndex = num;
                    maxDist = dist;

                    point.Y = junction.Y;
                    point.X = junction.X;
                }
            }

            // This runs even for an empty list, where the index stays 0 and the point stays (0,0).
            _junctionLayouter._setPointerTypeWithIndex(maxDistIndex);

            return point;
        }
    }
}
