/*
 * Places a text label with an optional background image and works out where a connector should
 * attach to it. JunctionShape keeps a rotation angle, image scale, anchor fractions and a side
 * restriction. Its _refresh rebuilds the rotation matrix and the bounding box, and Draw and
 * _contain use the label offset stored in _circles. JunctionPointCalculator reads that box and
 * side through IJunctionLayoutView and turns a reference point's offsets into an edge or corner of
 * the box. It then maps that point through a caller-supplied matrix.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    /// <summary>
    /// Chooses the attachment point on a view's box from the signs of a reference point's offsets.
    /// </summary>
    class JunctionPointCalculator : JunctionLayouter
    {
        private readonly IJunctionLayoutView _lLDSShape;

        public JunctionPointCalculator(IDataLabelLayout layout, IJunctionLayoutView view) { _lLDSShape = view; }
        
        /// <summary>
        /// Starts from the box center and moves one or both coordinates to a box edge. An offset of
        /// zero means no pull on that axis, so both zero leaves the center. Plain
        /// PointAttachmentInfo carries no offsets or swap flag and therefore also gets the center.
        /// </summary>
        public IPoint _getJunction(IMatrix matrix, PointAttachmentInfo refPoint)
        {
            bool swapped = false;
            double xposition = 0, yposition = 0;
            IPoint pos = null;

            bool flip;

            swapped = false;
            if (refPoint is PointAttachmentInfo2)
            {
                swapped = ((PointAttachmentInfo2)refPoint).swapped;
                xposition = ((PointAttachmentInfo2)refPoint).xposition;
                yposition = ((PointAttachmentInfo2)refPoint).yposition;
            }

            IRectangle box = _lLDSShape.GetBox();

            // Any side other than Left counts as flipped, and that changes which edge each sign
            // selects.
            flip = _lLDSShape._position() != BELROVANPosition.Left;

            pos = box.center;

            // One nonzero offset moves one coordinate to an edge. When swapped is set, the x and y
            // roles trade places: a y offset then picks the right or left edge.
            if (xposition == 0)
            {
                if (yposition != 0)
                {
                    if (swapped)
                    {
                        pos.X = AxisPlacementHelper.IsEquivalent(yposition > 0, flip) ? box.right : box.left;
                    }
                    else
                    {
                        pos.Y = AxisPlacementHelper.IsEquivalent(yposition > 0, flip) ? box.bottom : box.top;
                    }
                }
            }
            else if (yposition == 0)
            {
                if (swapped)
                {
                    pos.Y = AxisPlacementHelper.IsEquivalent(xposition > 0, flip) ? box.bottom : box.top;
                }
                else
                {
                    pos.X = AxisPlacementHelper.IsEquivalent(xposition > 0, flip) ? box.right : box.left;
                }
            }
            else if (swapped)
            {
                if (!flip)
                {
                    pos.X = (yposition > 0) ? box.right : box.left;
                    pos.Y = (xposition > 0) ? box.bottom : box.top;
                }
                else
                {
                    pos.X = (yposition > 0) ? box.left : box.right;
                }
            }
            else
            {
                if (!flip)
                {
                    pos.X = (xposition > 0) ? box.right : box.left;
                    pos.Y = (yposition > 0) ? box.bottom : box.top;
                }
                else
                {
                    pos.Y = (yposition > 0) ? box.top : box.bottom;
                }
            }

            // The box-space point is mapped into the caller's coordinate space.
            return PointTransforms._transformPoint(matrix, pos, null);
        }

    }

    /// <summary>
    /// A label drawn in its own rotated frame. The image, if any, is drawn at the local origin and
    /// the text box is drawn at the offset held in _circles.
    /// </summary>
    class JunctionShape : ChartTextItem, IImageShapeView, IJunctionLayoutView, ChartItemBase, IShapeGeometry
    {
        private double _angle;
        private IMatrix _matrix;
        private IRectangle _innerBox;
        private IImageInfo _image;
        /// <summary>
        /// Per-axis multipliers applied to the image's width and height.
        /// </summary>
        private List<double> _scales;
        /// <summary>
        /// Fractions of the scaled image that line up with the text box center. The default 0.5,
        /// 0.5 centers the box on the image.
        /// </summary>
        private List<double> _positions;
        /// <summary>
        /// Offset of the text box's top-left corner within the local frame. It is rewritten on
        /// every _adjustInnerBox call.
        /// </summary>
        private readonly List<double> _circles;
        private BELROVANPosition _restricts;

        public JunctionShape(string key) : base(key)
        {
            _angle = 0;
            _scales = new List<double>() { 1, 1 };
            _positions = new List<double>() { 0.5, 0.5 };
            _circles = new List<double>() { 0, 0 };
            _restricts = default(BELROVANPosition);
        }

        public void _setImageShape(IImageInfo image)
        { _image = image; }

        public void _setShapeLocation(double x, double y)
        {
            _positions = new List<double>() { x, y };
        }

        public void _setShapeScale(double x, double y)
        {
            _scales = new List<double>() { x, y };
        }

        /// <summary>
        /// Works as getter and setter: passing a value stores it, and passing null only reads the
        /// stored side.
        /// </summary>
        public BELROVANPosition _position(BELROVANPosition? position = null)
        {
            if (position.HasValue == true)
            {
                _restricts = position.Value;
            }

            return _restricts;
        }

        public void _setAngle(double angle)
        {
            this._angle = angle;
        }

        /// <summary>
        /// A null layouter is ignored, so the previously assigned one stays.
        /// </summary>
        public void _setJunctionLayouter(JunctionLayouter layouter)
        {
            if (layouter != null)
            {
                junctionLayouter = layouter;
            }
        }


        /// <summary>
        /// Rebuilds the matrix as a rotation by _angle alone, then recomputes _innerBox. GetBox,
        /// Draw and _contain depend on this having run first.
        /// </summary>
        public override void _refresh(IRenderSurface surface)
        {
            base._refresh(surface);

            if (_matrix == null)
            {
                _matrix = new Matrix(null);
            }
            else
            {
                _matrix.reset();
            }

            _matrix.rotate(_angle, null);

            _adjustInnerBox();
        }

        /// <summary>
        /// Returns a copy, so callers can change it without touching the stored box.
        /// </summary>
        public override IRectangle GetBox()
        {
            return _innerBox.clone();
        }

        public override void Draw(IRenderSurface surface)
        {
            IRectangle ib;

            if (text == "")
            {
                return;
            }

            // The frame rectangle is inset by half the stroke width so the stroke stays inside
            // boxSize. With a 30x10 box and stroke 2, the frame runs from (px+1, py+1) at 28x8.
            // The text then starts a full stroke width in, at (px+2, py+2).
            surface.drawGroup(null, null, _matrix, (d) =>
            {
                d.beginTransform();

                var px = _circles[0];
                var py = _circles[1];

                if (_image != null)
                {
                    var imageWidth = EnumHelpers._toNonNullNumber(_image.width, 0) * _scales[0];
                    var imageHeight = EnumHelpers._toNonNullNumber(_image.height, 0) * _scales[1];

                    d.drawImage(_image, 0, 0, imageWidth, imageHeight, null, null);
                }

                StyleBuilder._applyAllStyle(d, CreateDataLabelStyle());
                var lw = EnumHelpers._toNonNullNumber(d.strokeWidth, 0);
                ib = new Rectangle(px + (lw / 2), py + (lw / 2), boxSize.width - lw, boxSize.height - lw);
                d.drawRect(ib.Left, ib.Top, ib.width, ib.height, null, null);

                d.restoreTransform();

                ib = new Rectangle(px + lw, py + lw, textSize.width, textSize.height);

                d.beginTransform();
                StyleBuilder._applyAllStyle(d, CreateTextStyle());
                d.drawMultiLineString(text, ib, TextOverflow.Wrap, HAlign.Center, null, null, null);
                d.restoreTransform();
            });
        }

        /// <summary>
        /// Maps the point back into the unrotated local frame and tests it against the text box at
        /// its _circles offset. Left and top edges count as inside, right and bottom edges do not.
        /// </summary>
        public override bool _contain(IPoint point)
        {
            var p = PointTransforms._transformPoint(_matrix.invert(), point, null);
            var ib = boxSize;

            return p.X >= _circles[0] &&
                   p.X < _circles[0] + ib.width &&
                   p.Y >= _circles[1] &&
                   p.Y < _circles[1] + ib.height;
        }

        /// <summary>
        /// Positions the text box and finds the axis-aligned bounds of the rotated content.
        /// </summary>
        private void _adjustInnerBox()
        {
            double w, h;

            double imageWidth = boxSize.width;
            double imageHeight = boxSize.height;

            _circles[0] = 0;
            _circles[1] = 0;

            // With a 100x40 image at scale 1 and a 30x10 box at anchors 0.5, 0.5, the offset is
            // 50-15=35 and 20-5=15. This centers the box on the image.
            if (_image != null)
            {
                var imageWidth_ = EnumHelpers._toNonNullNumber(_image.width, 0) * _scales[0];
                var imageHeight_ = EnumHelpers._toNonNullNumber(_image.height, 0) * _scales[1];

                imageWidth = imageWidth_;
                imageHeight = imageHeight_;

                _circles[0] += imageWidth * _positions[0] - boxSize.width / 2;
                _circles[1] += imageHeight * _positions[1] - boxSize.height / 2;
            }

            // Rotates the four corners of the image, or of the box when there is no image, and
            // keeps their bounding rectangle. At angle 0 this is simply (0, 0, width, height).
            IPointSeries cs = PointTransforms._transformCurve(_matrix, new List<double>() { 0, imageWidth, 0, imageWidth }, new List<double>() { 0, 0, imageHeight, imageHeight });

            var x = MathHelper.min(ArrayExtensions.toArray(cs.Xs));
            var y = MathHelper.min(ArrayExtensions.toArray(cs.Ys));
            w = MathHelper.max(ArrayExtensions.toArray(cs.Xs)) - x;
            h = MathHelper.max(ArrayExtensions.toArray(cs.Ys)) - y;
            _innerBox = new Rectangle(x, y, w, h);
        }
    }

}
