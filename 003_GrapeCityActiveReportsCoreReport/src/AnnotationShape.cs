/*
 * Lays out a rectangular annotation box and ties it to a rectangle supplied by a layout agent.
 * PositionAtAttachment picks an anchor point on that rectangle from Position, PlacementMode and
 * the two alignments. ApplyConnectionInfo stores the anchor as the connection point and derives a
 * base angle and mirroring from the rectangle's axes. UpdateTransform then rebuilds MatrixSource
 * so that the junction point found by ComputeLabelPosition lands on the connection point.
 * Bounding-rectangle, corner and drawing code all read that matrix, and their outer size is the
 * shape box plus target padding, content padding and stroke width. Until a connection point exists
 * UpdateTransform does nothing, and while MatrixSource is null the geometry queries return null.
 */
using GrapeCity.ActiveReports.Core.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using GrapeCity.Core.Xguid;
using System.Drawing.Drawing2D;
using GrapeCity.ActiveReports.Core.Common;
using rde = GrapeCity.ActiveReports.Core.Rendering;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <internalapi/>
    internal class AnnotationShape : ResizableElement, IInterfaceQuery, IBoundingRectProvider
    {
        /// <summary>
        /// Inner padding. Its sides are added to the outer size used for bounds and corners, and
        /// its left and top feed InsetLeft and InsetTop. The constructor swaps null for a built
        /// padding, so the null checks in the getters are only a fallback.
        /// </summary>
        protected PaddingOption3 ContentPadding;
        /// <summary>
        /// Padding added around the shape box's own width and height in ComputeWidth and
        /// ComputeHeight.
        /// </summary>
        protected PaddingOption3 TargetPadding;
        /// <summary>
        /// Auto centres the annotation on the attachment rectangle. Inside and Outside choose which
        /// edge of the box faces the anchor. PositionAtAttachment can overwrite this value.
        /// </summary>
        protected GrapeCity.DataVisualization.Options.AnnotationPosition Position;
        /// <summary>
        /// Which side of the attachment rectangle the annotation uses. Auto is resolved once, in
        /// PositionAtAttachment, and is stored back here.
        /// </summary>
        protected GrapeCity.DataVisualization.Options.Placement PlacementMode;
        private GrapeCity.DataVisualization.Options.AnnotationAlign vAlignValue;

        private GrapeCity.DataVisualization.Options.AnnotationAlign hAlignValue;

        /// <summary>
        /// Angle of the attachment's x axis against the horizontal, reduced by PI when the frame is
        /// mirrored. UpdateTransform applies it separately, so the local matrix carries only the
        /// rotation beyond it.
        /// </summary>
        private double baseAngle;

        /// <summary>
        /// Only the paddings and the placement options are set here; the base receives nulls. The
        /// defaults are Outside, Auto placement, Middle vertical and Center horizontal.
        /// </summary>
        public AnnotationShape(PaddingOption3 contentPadding, PaddingOption3 targetPadding, GrapeCity.DataVisualization.Options.AnnotationPosition position = GrapeCity.DataVisualization.Options.AnnotationPosition.Outside, GrapeCity.DataVisualization.Options.Placement placement = GrapeCity.DataVisualization.Options.Placement.Auto, GrapeCity.DataVisualization.Options.AnnotationAlign verticalAlign = GrapeCity.DataVisualization.Options.AnnotationAlign.Middle, GrapeCity.DataVisualization.Options.AnnotationAlign horizontalAlign = GrapeCity.DataVisualization.Options.AnnotationAlign.Center) : base(null, null, null)
        {
            this.ContentPadding = contentPadding != null ? contentPadding : PaddingBuilder._buildPadding(null, null, null, null);
            this.TargetPadding = targetPadding != null ? targetPadding : PaddingBuilder._buildPadding(null, null, null, null);
            this.Position = position;
            this.PlacementMode = placement;
            this.vAlign = verticalAlign;
            this.hAlign = horizontalAlign;
        }

        /// <summary>
        /// Read only for Left and Right placements.
        /// </summary>
        public GrapeCity.DataVisualization.Options.AnnotationAlign vAlign
        {
            get { return this.vAlignValue; }
            set { this.vAlignValue = value; }
        }

        /// <summary>
        /// Read only for Top and Bottom placements.
        /// </summary>
        public GrapeCity.DataVisualization.Options.AnnotationAlign hAlign
        {
            get { return this.hAlignValue; }
            set { this.hAlignValue = value; }
        }

        /// <summary>
        /// Each content getter returns 0 when the padding is null.
        /// </summary>
        protected double GetContentTop()
        {
            return this.ContentPadding != null ? this.ContentPadding.top.value : 0;
        }

        protected double GetContentLeft()
        {
            return this.ContentPadding != null ? this.ContentPadding.left.value : 0;
        }

        protected double GetContentRight()
        {
            return this.ContentPadding != null ? this.ContentPadding.right.value : 0;
        }

        protected double GetContentBottom()
        {
            return this.ContentPadding != null ? this.ContentPadding.bottom.value : 0;
        }

        /// <summary>
        /// Each target getter returns 0 when the padding is null. Only the left getter can be
        /// overridden.
        /// </summary>
        protected double GetTargetTop()
        {
            return this.TargetPadding != null ? this.TargetPadding.top.value : 0;
        }

        protected double GetTargetRight()
        {
            return this.TargetPadding != null ? this.TargetPadding.right.value : 0;
        }

        protected double GetTargetBottom()
        {
            return this.TargetPadding != null ? this.TargetPadding.bottom.value : 0;
        }

        protected virtual double GetTargetLeft()
        {
            return this.TargetPadding != null ? this.TargetPadding.left.value : 0;
        }

        /// <summary>
        /// For example, a box width of 100 with target left 4 and right 6 gives 110. The overlay
        /// rectangle is drawn at this size.
        /// </summary>
        protected double ComputeWidth(IShapeBox box)
        {
            return box._getWidth() + this.GetTargetLeft() + this.GetTargetRight();
        }

        protected double ComputeHeight(IShapeBox box)
        {
            return box._getHeight() + this.GetTargetTop() + this.GetTargetBottom();
        }

        /// <summary>
        /// Two interface names are answered here: the first wraps this shape as a bounded item, the
        /// second returns its transformed corners, which can be null. Any other name goes to the
        /// base.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == "bl_cbag19otklai4s4")
            {
                return BoundedItem.Pack(this);
            }

            else if (name == "bl_cbh6ppe74b1bt7c")
            {
                return this.GetPointCoordinates();
            }

            else
            {
                return base.queryInterface(name);
            }
        }

        /// <summary>
        /// Returns the four corners of the outer rectangle mapped through MatrixSource, in the
        /// order top-left, top-right, bottom-left, bottom-right.
        /// </summary>
        private IPointCoordinates GetPointCoordinates()
        {
            if (this.MatrixSource == null)
            {
                return null;
            }

            double strokeWidth = this.GetStrokeWidth();
            var box = this.__transformInfo();
            // Example: box width 100, target padding 4 and 6, stroke 2, content padding 3 and 3
            // gives 100 + 10 + 2 + 6 = 118.
            var width = 0 + this.ComputeWidth(box) + strokeWidth + this.GetContentLeft() + this.GetContentRight();
            var height = 0 + this.ComputeHeight(box) + strokeWidth + this.GetContentTop() + this.GetContentBottom();
            IPointSeries corners = PointTransforms._transformCurve(this.MatrixSource, new List<double>() {
                0,
                width,
                0,
                width
            }, new List<double>() {
                0,
                0,
                height,
                height
            });
            this.UpdateTransform(box);
            return PointSeriesData.Pack(corners.Xs, corners.Ys);
        }

        /// <summary>
        /// Refreshes the transform first, so the bounds reflect the current rotation, scale and
        /// junction point.
        /// </summary>
        public IRectangle _getBoundingRectangle()
        {
            if (this.MatrixSource == null)
            {
                return null;
            }

            this.UpdateTransform(this.__transformInfo());
            return this.ComputeBoundingRectangle(this.MatrixSource);
        }

        /// <summary>
        /// Produces the axis-aligned rectangle that encloses the outer box after mapping it through
        /// the given matrix.
        /// </summary>
        private IRectangle ComputeBoundingRectangle(IMatrix matrix)
        {
            double strokeWidth = this.GetStrokeWidth();
            double width, height;
            width = this.ComputeWidth(this.__transformInfo()) + strokeWidth + this.GetContentLeft() + this.GetContentRight();
            height = this.ComputeHeight(this.__transformInfo()) + strokeWidth + this.GetContentTop() + this.GetContentBottom();

            // A zero size on either axis collapses both, so the bounds shrink to a point at the
            // matrix's image of the origin.
            if (width == 0 || height == 0)
            {
                width = (height = 0);
            }

            IPointSeries corners = PointTransforms._transformCurve(matrix, new List<double>() {
                0,
                width,
                0,
                width
            }, new List<double>() {
                0,
                0,
                height,
                height
            });
            // Taking the min and max of the four mapped corners gives axis-aligned bounds. For
            // example, if a 10 x 20 box maps to (0,0), (0,10), (-20,0) and (-20,10), the result is
            // left -20, top 0, width 20, height 10.
            double left = MathHelper.min(ArrayExtensions.toArray<double>(corners.Xs));
            double top = MathHelper.min(ArrayExtensions.toArray<double>(corners.Ys));
            double boundsWidth = MathHelper.max(ArrayExtensions.toArray<double>(corners.Xs)) - left;
            double boundsHeight = MathHelper.max(ArrayExtensions.toArray<double>(corners.Ys)) - top;
            return new Rectangle(left, top, boundsWidth, boundsHeight);
        }

        /// <summary>
        /// A null or NaN stroke width counts as 0.
        /// </summary>
        protected double GetStrokeWidth()
        {
            var strokeWidth = this._annotationStyle().strokeWidth;
            if (strokeWidth != null && !DoubleHelper.isNaN(strokeWidth))
            {
                return (double)strokeWidth.Value;
            }

            return 0;
        }

        /// <summary>
        /// Picks the box point that should meet the anchor, measured inside the bounds that the
        /// given matrix produces, then shifts it by the bounds origin. Auto position, and any
        /// placement the switch does not list, keep the centre (width/2, height/2).
        /// </summary>
        protected IPoint ComputeLabelPosition(IMatrix matrix)
        {
            double width, height, x, y;
            var bounds = this.ComputeBoundingRectangle(matrix);
            width = bounds.width;
            height = bounds.height;
            x = width / 2;
            y = height / 2;

            if (this.Position == GrapeCity.DataVisualization.Options.AnnotationPosition.Auto)
            {
                return new Point2D(x + bounds.Left, y + bounds.Top);
            }

            switch (this.PlacementMode)
            {
                case GrapeCity.DataVisualization.Options.Placement.Top:
                case GrapeCity.DataVisualization.Options.Placement.Bottom:
                    // For Bottom, Inside uses y = height and Outside uses y = 0. For Top, Inside
                    // uses y = 0 and Outside uses y = height. Outside therefore puts the box's far
                    // edge at the anchor, for example y = 30 for a 30-high box placed Top.
                    if (this.PlacementMode == GrapeCity.DataVisualization.Options.Placement.Bottom)
                    {
                        if (this.Position == GrapeCity.DataVisualization.Options.AnnotationPosition.Inside)
                        {
                            y = height;
                        }

                        else
                        {
                            y = 0;
                        }
                    }

                    else if (this.Position == GrapeCity.DataVisualization.Options.AnnotationPosition.Inside)
                    {
                        y = 0;
                    }

                    else
                    {
                        y = height;
                    }

                    // Left gives 0 and Right gives width. Any other value, including Center, gives
                    // the middle.
                    switch (this.hAlign)
                    {
                        case GrapeCity.DataVisualization.Options.AnnotationAlign.Left:
                            x = 0;
                            break;
                        case GrapeCity.DataVisualization.Options.AnnotationAlign.Right:
                            x = width;
                            break;
                        default:
                            x = width / 2;
                            break;
                    }

                    break;

                case GrapeCity.DataVisualization.Options.Placement.Left:
                case GrapeCity.DataVisualization.Options.Placement.Right:
                    // The vertical alignment sets y first. Then x is chosen: Left Inside is 0,
                    // Left Outside is width, Right Inside is width, Right Outside is 0.
                    switch (this.vAlign)
                    {
                        case GrapeCity.DataVisualization.Options.AnnotationAlign.Top:
                            y = 0;
                            break;
                        case GrapeCity.DataVisualization.Options.AnnotationAlign.Bottom:
                            y = height;
                            break;
                        default:
                            y = height / 2;
                            break;
                    }

                    if (this.PlacementMode == GrapeCity.DataVisualization.Options.Placement.Left)
                    {
                        if (this.Position == GrapeCity.DataVisualization.Options.AnnotationPosition.Inside)
                        {
                            x = 0;
                        }

                        else
                        {
                            x = width;
                        }
                    }

                    else if (this.Position == GrapeCity.DataVisualization.Options.AnnotationPosition.Inside)
                    {
                        x = width;
                    }

                    else
                    {
                        x = 0;
                    }

                    break;
            }

            return new Point2D(x + bounds.Left, y + bounds.Top);
        }

        /// <summary>
        /// The outer size includes one full stroke width, so the frame is drawn half a stroke in
        /// from the edge, plus the content padding. For example, stroke 2 and content top 3 give 4.
        /// </summary>
        protected double InsetTop
        {
            get { return this.GetStrokeWidth() / 2 + this.GetContentTop(); }
        }

        protected double InsetLeft
        {
            get { return this.GetStrokeWidth() / 2 + this.GetContentLeft(); }
        }

        /// <summary>
        /// A null factory gives null without calling the base. Otherwise an agent the factory
        /// returns for this shape's name is bound and returned; if the factory returns none, the
        /// base binding is used.
        /// </summary>
        public override IAttachmentAgent Bind(IAttachmentAgentFactory factory)
        {
            if (factory != null)
            {
                var agent = factory._queryAttachmentAgent("bl_cbhbnpj13dtmftk", this);
                if (agent != null)
                {
                    this._bindAttachmentAgent(agent);
                    return agent;
                }

                return base.Bind(factory);
            }

            return null;
        }

        /// <summary>
        /// Only rectangle agents are handled. If the agent has no rectangle info, the previous
        /// position is kept.
        /// </summary>
        protected override void OnLayoutAttached(IRenderSurface surface, IAttachmentAgent agent, IRenderState state)
        {
            if (agent is RectAttachmentAgentBase)
            {
                var info = (agent as RectAttachmentAgentBase).rectAttachmentInfo(this);
                if (info != null)
                {
                    this.PositionAtAttachment(info);
                }
            }
        }

        /// <summary>
        /// Both axes start at leftBottom: the horizontal one points to rightBottom and the vertical
        /// one to leftTop. Auto position uses the midpoint of the leftTop to rightBottom diagonal.
        /// </summary>
        protected void PositionAtAttachment(RectAttachmentInfo info)
        {
            var horizontalDir = new Vector2D2(info.rightBottom.X - info.leftBottom.X, info.rightBottom.Y - info.leftBottom.Y);
            var verticalDir = new Vector2D2(info.leftTop.X - info.leftBottom.X, info.leftTop.Y - info.leftBottom.Y);
            IPoint point = new Point2D(0, 0);
            if (this.Position == GrapeCity.DataVisualization.Options.AnnotationPosition.Auto)
            {
                point.X = (info.leftTop.X + info.rightBottom.X) / 2;
                point.Y = (info.leftTop.Y + info.rightBottom.Y) / 2;
            }

            else
            {
                // Auto placement is resolved for good: Inside becomes Bottom and anything else
                // becomes Top. Position is then forced to Outside, so later layout passes and
                // ComputeLabelPosition see a concrete side.
                if (this.PlacementMode == GrapeCity.DataVisualization.Options.Placement.Auto)
                {
                    if (this.Position == GrapeCity.DataVisualization.Options.AnnotationPosition.Inside)
                    {
                        this.PlacementMode = GrapeCity.DataVisualization.Options.Placement.Bottom;
                    }

                    else
                    {
                        this.PlacementMode = GrapeCity.DataVisualization.Options.Placement.Top;
                    }

                    this.Position = GrapeCity.DataVisualization.Options.AnnotationPosition.Outside;
                }

                switch (this.PlacementMode)
                {
                    case GrapeCity.DataVisualization.Options.Placement.Bottom:
                        switch (this.hAlign)
                        {
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Left:
                                point = info.leftBottom.clone();
                                break;
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Right:
                                point = info.rightBottom.clone();
                                break;
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Center:
                                // Example: leftBottom (0,50) and rightBottom (100,50) give the
                                // anchor (50,50).
                                point.X = (info.leftBottom.X + info.rightBottom.X) / 2.0;
                                point.Y = (info.leftBottom.Y + info.rightBottom.Y) / 2.0;
                                break;
                        }

                        break;
                    case GrapeCity.DataVisualization.Options.Placement.Top:
                        switch (this.hAlign)
                        {
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Left:
                                point = info.leftTop.clone();
                                break;
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Right:
                                point = info.rightTop.clone();
                                break;
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Center:
                                point.X = (info.leftTop.X + info.rightTop.X) / 2.0;
                                point.Y = (info.leftTop.Y + info.rightTop.Y) / 2.0;
                                break;
                        }
                        break;
                    case GrapeCity.DataVisualization.Options.Placement.Left:
                        switch (this.vAlign)
                        {
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Top:
                                point = info.leftTop.clone();
                                break;
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Bottom:
                                point = info.leftBottom.clone();
                                break;
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Middle:
                                point.X = (info.leftTop.X + info.leftBottom.X) / 2.0;
                                point.Y = (info.leftTop.Y + info.leftBottom.Y) / 2.0;
                                break;
                        }
                        break;
                    case GrapeCity.DataVisualization.Options.Placement.Right:
                        switch (this.vAlign)
                        {
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Top:
                                point = info.rightTop.clone();
                                break;
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Bottom:
                                point = info.rightBottom.clone();
                                break;
                            case GrapeCity.DataVisualization.Options.AnnotationAlign.Middle:
                                point.X = (info.rightTop.X + info.rightBottom.X) / 2.0;
                                point.Y = (info.rightTop.Y + info.rightBottom.Y) / 2.0;
                                break;
                        }
                        break;
                }
            }

            // The same two axes serve both as the frame directions and as the offset directions.
            this.ApplyConnectionInfo(new PointAttachmentInfo(point, horizontalDir, verticalDir, horizontalDir, verticalDir));
        }

        protected override IRotatable CreateMatrixTransformInfo()
        {
            return new ConnectorShape();
        }

        public IShapeBox __transformInfo()
        {
            return this._getMatrixTransformInfo() as IShapeBox;
        }

        /// <summary>
        /// Null info leaves the shape unchanged.
        /// </summary>
        protected void ApplyConnectionInfo(PointAttachmentInfo info)
        {
            if (info == null)
            {
                return;
            }

            var box = this.__transformInfo();
            double angle = Vector2D2.angle(info.xDir, Vector2D2.horizon());
            // The stored connection point is the end point resolved from the anchor and the offset
            // directions, not the raw anchor.
            var endPoint = this.ResolveEndPoint(info.point, info.xOffsetDir, info.yOffsetDir);
            box._setConnectionPoint(endPoint.X, endPoint.Y);
            bool mirrored = false;
            // A negative cross product means the axes form a reflected frame. The angle is then
            // turned by PI and the X scale is negated, so the box flips instead of appearing
            // upside down.
            if (info.yDir.cross(info.xDir) < 0)
            {
                mirrored = true;
                angle -= MathHelper.PI;
            }

            if (mirrored)
            {
                box._setScaleX(box._getScaleX() * -1);
            }

            this.baseAngle = angle;
            // The relative rotation is added to the base angle, and an explicit rotate value
            // replaces both.
            var relative = this.relativeRotate;
            if (relative != null)
            {
                angle += (double)relative.Value;
            }

            box._setRotation(rotate == null ? angle : (double)rotate.Value);
            this.UpdateTransform(box);
            box._setHeight(height);
            box._setWidth(width);
            this.MatrixSource = new Matrix(null);
        }

        /// <summary>
        /// Does nothing without a connection point. The junction point is computed once and stored
        /// on the box, and later calls reuse it. The local rotation runs about the box centre and
        /// covers only the angle beyond baseAngle.
        /// </summary>
        protected void UpdateTransform(IShapeBox box)
        {
            Matrix localMatrix;
            var connectionPoint = box._getConnectionPoint();
            var junctionPoint = box._getJunctionPoint();
            if (connectionPoint != null)
            {
                double angle = box._getRotation() - this.baseAngle;
                localMatrix = new Matrix(null);
                localMatrix.rotate(angle, new Point2D(box._getWidth() / 2, box._getHeight() / 2));
                localMatrix.scale(box._getScaleX(), box._getScaleY());
                if (junctionPoint == null)
                {
                    var labelPoint = this.ComputeLabelPosition(localMatrix);
                    var baseRotation = new Matrix(null);
                    baseRotation.rotate(this.baseAngle);
                    // The label point is rotated by the base angle so that it lives in the same
                    // frame as the connection point.
                    junctionPoint = PointTransforms._transformPoint(baseRotation, labelPoint);
                    box._setJunctionPoint(junctionPoint.X, junctionPoint.Y);
                }

                this.MatrixSource.reset();
                // The translation is the connection point minus the junction point. For example,
                // (200,100) and (50,30) give a shift of (150,70), which is followed by the base
                // rotation and the local matrix.
                this.MatrixSource.translate(connectionPoint.X - junctionPoint.X, connectionPoint.Y - junctionPoint.Y);
                this.MatrixSource.rotate(this.baseAngle);
                this.MatrixSource.transform(localMatrix);
            }
        }

        /// <summary>
        /// Refreshes the matrix after the base pre-render step, so the overlay draws with the
        /// current rotation and anchor.
        /// </summary>
        protected override void OnPreRender(IRenderSurface surface, IRenderState state)
        {
            base.OnPreRender(surface, state);
            this.UpdateTransform(__transformInfo());
        }

        /// <summary>
        /// Draws only once a connection point exists. The frame starts at the inset offsets, has
        /// the target-padded size and is mapped through MatrixSource.
        /// </summary>
        protected override void OnRenderOverlay(IRenderSurface surface, IRenderState state)
        {
            if (this.__transformInfo()._getConnectionPoint() != null)
            {
                surface.drawRect(InsetLeft, InsetTop, ComputeWidth(__transformInfo()), ComputeHeight(__transformInfo()), null, (MatrixSource));
            }
        }
    }
}
