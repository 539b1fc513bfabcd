/*
 * Draws one rankflow flow as a single filled polygon through the rectangles of its nodes. The
 * constructor builds the outline once from the nodes, and hit testing checks points against that
 * stored outline. Style merging lays fill and fill opacity over the base stroke merge.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class RankflowNodePath : ShapeSeriesBase<ICurveSeriesView, IRankflowNode>, ISegmentProvider, ICurveSegmentView, ISegmentsProvider, IPathMetrics, IShapePoints, IInterfaceQuery
    {
        public RankflowNodePath(ICurveSeriesView seriesView, System.Collections.Generic.List<IRankflowNode> nodes, IStyle2 style) : base(seriesView, nodes, style)
        {
            // The outline is computed once here, so later changes to the node rectangles do not
            // affect hit tests.
            shapePoints = BuildShapePoints();
        }

        /// <summary>
        /// Does nothing if either style is null. Otherwise the source fill and opacity replace the
        /// target's values only when they are set.
        /// </summary>
        protected override void MergeStrokeStyle(IStyle2 target, IStyle2 source)
        {
            if (target == null || source == null)
            {
                return;
            }

            base.MergeStrokeStyle(target, source);
            if (source.Fill != null)
            {
                target.Fill = source.Fill;
            }

            if (source.fillOpacity.HasValue)
            {
                target.fillOpacity = source.fillOpacity;
            }
        }

        private System.Collections.Generic.List<IPoint> BuildShapePoints()
        {
            // With fewer than two nodes both edge lists stay empty, and the outline comes out
            // empty.
            double? x = default, y = default;
            var upperPoints = new System.Collections.Generic.List<IPoint>();
            var lowerPoints = new System.Collections.Generic.List<IPoint>();
            if (pointViews.Count > 1)
            {
                // Nodes with a null X or Y are skipped. Each kept node adds its top-left and
                // top-right corners to the upper edge and its bottom-left and bottom-right corners
                // to the lower edge.
                foreach (var node in pointViews)
                {
                    x = node._getX();
                    if (x != null)
                    {
                        y = node._getY();
                        if (y != null)
                        {
                            var rectangle = node._getRectangle();
                            var left = rectangle.Left;
                            var top = rectangle.Top;
                            var right = rectangle.right;
                            var bottom = rectangle.bottom;
                            ArrayExtensions.Push(upperPoints, new Point2D(left, top));
                            ArrayExtensions.Push(lowerPoints, new Point2D(left, bottom));
                            ArrayExtensions.Push(upperPoints, new Point2D(right, top));
                            ArrayExtensions.Push(lowerPoints, new Point2D(right, bottom));
                        }
                    }
                }
            }

            // The upper edge runs forward and the reversed lower edge runs back, which forms a
            // loop. Example: node A spans x 0–10 with top a and bottom b, node B spans x 50–60
            // with top c and bottom d. The outline is
            // (0,a)(10,a)(50,c)(60,c)(60,d)(50,d)(10,b)(0,b), and then (0,a) again.
            var outline = ArrayExtensions.concat(upperPoints, ArrayExtensions.reverse(lowerPoints));
            if (outline.Count > 0)
            {
                // Repeating the first point at the end closes the polygon.
                ArrayExtensions.Push(outline, ArrayExtensions.Get(outline, 0));
            }

            return outline;
        }

        public override bool _contains(IPoint point)
        {
            return PolygonHelper.ContainsPoint(point, shapePoints) ? true : false;
        }
    }
}
