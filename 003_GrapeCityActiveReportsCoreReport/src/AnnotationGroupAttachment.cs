/*
 * Lays out the text annotations of a group against two rotated rectangles. The inner rectangle is
 * the host's positioned text annotation. The outer rectangle is a box in the inner shape's rotated
 * frame that also encloses the shape points of the grouped children. rectAttachmentInfo hands both
 * rectangles to the queried object when it acts as a layout rotator, and returns the four corners
 * it produces. Views attached later are passed to the host, but only when they are text
 * annotations. The grouped views are taken from the host once, in the constructor.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.Core;
using GrapeCity.DataVisualization.Core.CanvasDocument;
using GrapeCity.DataVisualization.Core.Contracts;
using GrapeCity.DataVisualization.Core.ObjectModel;
using GrapeCity.DataVisualization.Core.Symbol;
using GrapeCity.DataVisualization.Core.Symbol.Group;
using GrapeCity.DataVisualization.Core.View;
using GrapeCity.DataVisualization.Core.View.Model;
using GrapeCity.DataVisualization.Math;
using GrapeCity.DataVisualization.Options.Overlays.Entities;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AnnotationGroupAttachment : RectAttachmentAgentBase
    {
        private readonly IAnnotationGroupHost _outterView;
        private readonly List<IRectangleBoxTextAnnotationView> textViews;

        public override string _type()
        {
            return "OutterBasedAnnotationOverlayTextGroupArranger";
        }

        private RotatedShape _getOutterRotateRect()
        {
            return _calcOutterBox(this._getInnerRotateRect(), this.textViews);
        }

        private RotatedShape _getInnerRotateRect()
        {
            return this._outterView._positionTextAnnotation()._toShape();
        }

        public override RectAttachmentInfo rectAttachmentInfo(IInterfaceQuery key)
        {
            // A null key, a key that doesn't resolve to ILayoutRotator under the encoded name, or
            // a host with no inner shape all give null.
            if (key != null)
            {
                var keyObject = this._queryInterface(key, TextResources.DecodeText("", 61043)) as ILayoutRotator;
                if (keyObject != null)
                {
                    var inner = this._getInnerRotateRect();
                    if (inner != null)
                    {
                        // The outer box is recomputed on every call from the current inner shape
                        // and the captured children.
                        var result = keyObject.layoutWithInnerAndOutterRotateRect(inner, this._getOutterRotateRect());
                        return new RectAttachmentInfo()
                        {
                            leftTop = result.leftTop,
                            leftBottom = result.leftBottom,
                            rightTop = result.rightTop,
                            rightBottom = result.rightBottom
                        };
                    }
                }
            }
            return null;
        }

        public AnnotationGroupAttachment(IAnnotationGroupHost target)
        {
            _outterView = target;

            this.textViews = ArrayExtensions.slice<IRectangleBoxTextAnnotationView>(target._getGroupedViews());
        }

        public override void _onAttached(IOverlayView2 view)
        {
            if (view is TextAnnotationBase)
            {
                this._outterView._attach(view as TextAnnotationBase);
            }
        }

        /// <summary>
        /// Finds the smallest box that shares the inner shape's rotation and contains the inner
        /// corners plus each child's points. All points are rotated by minus the inner angle, which
        /// makes the wanted box axis aligned. Min and max then give its extent, and its centre is
        /// rotated back. Example: with inner angle a and a child point lying 5 units beyond the
        /// inner right edge in that frame, the width grows by 5, and the result keeps angle a.
        /// </summary>
        public static RotatedShape _calcOutterBox(RotatedShape inner, List<IRectangleBoxTextAnnotationView> children)
        {
            // With no children, the inner shape itself is returned rather than a new one.
            if (children.Count == 0)
            {
                return inner;
            }

            var angle = -inner.angle;

            var matrix = new Matrix(null);
            var xs = new List<double>() { inner.leftTop.X, inner.rightTop.X, inner.leftBottom.X, inner.rightBottom.X };
            var ys = new List<double>() { inner.leftTop.Y, inner.rightTop.Y, inner.leftBottom.Y, inner.rightBottom.Y };
            matrix.rotate(angle, null);
            foreach (var child in children)
            {
                // Children that expose no point coordinates through their shape view add nothing
                // to the box.
                var imageView = child.queryInterface(QueryInterfaces.IOverlayShapeView) as IPointCoordinates;
                if (imageView != null)
                {
                    ArrayExtensions.Push<double>(xs, imageView.XValues().ToArray());
                    ArrayExtensions.Push<double>(ys, imageView.YValues().ToArray());
                }
            }
            var transFromed = PointTransforms._transformCurve(matrix, xs, ys);
            xs = transFromed.Xs;
            ys = transFromed.Ys;

            var x = MathHelper.min(xs.ToArray());
            var y = MathHelper.min(ys.ToArray());

            var xx = MathHelper.max(xs.ToArray()) - x;
            var yy = MathHelper.max(ys.ToArray()) - y;

            IPoint center = new Point2D(x + xx / 2, y + yy / 2);

            // Resetting drops the forward rotation, so the centre is turned by the inverse angle
            // alone.
            matrix.reset();
            matrix.rotate(-angle, null);

            center = PointTransforms._transformPoint(matrix, center, null);
            return new RotatedShape(center.X, center.Y, xx, yy, inner.angle);
        }
    }
}
