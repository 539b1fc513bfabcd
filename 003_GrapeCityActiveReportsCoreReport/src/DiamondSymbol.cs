/*
 * Creates and draws four kinds of chart legend symbol: diamonds, ellipses, images and paths. Each
 * definition's createSymbol builds the shape from a bounding rectangle, applies the caller's style
 * onto a freshly built style, and builds a rotation matrix about the box centre when an angle is
 * given. The symbol it returns draws itself later through render, which wraps base.render and its
 * own draw call in a beginTransform and restoreTransform pair. The diamond and dot builders expose
 * a shared static instance, hand out new definitions, and return themselves from queryInterface
 * for either of two identifiers.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Legend symbol drawn as a closed polygon; the vertices come from
    /// DiamondSymbolDefinition.createSymbol.
    /// </summary>
    internal class DiamondSymbol : SymbolBase, IDiamondSymbol, ISymbol
    {
        public IPolylineShape diamond
        {
            get;
            private set;
        }
        public DiamondSymbol(IPolylineShape diamond, IStyle2 style, IMatrix matrix, IRectangle boundBox) : base(style, matrix, boundBox)
        {
            this.diamond = diamond;
        }
        /// <summary>
        /// base.render runs after beginTransform and before restoreTransform, so the pair brackets
        /// both the base drawing and the polygon; moving restoreTransform earlier would leave the
        /// polygon outside it.
        /// </summary>
        public override void render(IRenderSurface graphics, IRenderState region)
        {
            graphics.beginTransform();
            base.render(graphics, region);
            // drawPolygon takes separate coordinate lists, so the points are split into parallel X
            // and Y lists; index i of each list is the same vertex.
            List<double> vs = ArrayExtensions.Map(diamond.points, p => p.X);
            List<double> vs1 = ArrayExtensions.Map(diamond.points, p => p.Y);
            // matrix is null when createSymbol received no rotation angle.
            graphics.drawPolygon(vs, vs1, null, matrix);
            graphics.restoreTransform();
        }
    }
    internal class DiamondSymbolDefinition : ISymbolDefinition
    {
        public string SymbolType
        {
            get;
            private set;
        }
        public DiamondSymbolDefinition()
        {
            SymbolType = TextResources.DecodeText("rg^`nfn_", 59497);
        }
        public ISymbol createSymbol(IRectangle boundBox, IStyle2 style, double? rotationAngle = null, GrapeCity.DataVisualization.Chart.SymbolLayout? layoutMode = null)
        {
            // Vertices are the midpoints of the box edges, taken in order around the box. For
            // example, centre (10,10), width 8 and height 4 give (10,8), (14,10), (10,12) and
            // (6,10).
            var vs = new List<IPoint>()
            {
                new Point2D(boundBox.center.X, boundBox.center.Y - boundBox.height * 0.5),
                new Point2D(boundBox.center.X + boundBox.width * 0.5, boundBox.center.Y),
                new Point2D(boundBox.center.X, boundBox.center.Y + boundBox.height * 0.5),
                new Point2D(boundBox.center.X - boundBox.width * 0.5, boundBox.center.Y),
            };
            var diamond = new PolygonShape2(vs);
            // A fresh base style is built and the caller's style is applied onto it, so each
            // symbol gets its own style object rather than the one passed in.
            var newObj = StyleBuilder._buildStyle(null, null, null, null, 1.0, null, null);
            StyleBuilder._applyAllStyle(newObj, style);

            IMatrix matrix = null;
            // The angle is given in degrees and converted to radians, so 90 becomes PI/2. Rotation
            // is about the box centre, so the symbol turns in place.
            if (rotationAngle != null)
            {
                matrix = new Matrix(null);
                matrix.rotate(rotationAngle.Value * MathHelper.PI / 180.0, boundBox.center);
            }

            return new DiamondSymbol(diamond, newObj, matrix, boundBox);
        }
    }
    internal class DiamondSymbolDefinitionBuilder : ISymbolDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// Shared instance, so callers need not construct their own builder.
        /// </summary>
        public static readonly DiamondSymbolDefinitionBuilder _diamondSymbolDefinitionBuilder = new DiamondSymbolDefinitionBuilder();
        public string Name
        {
            get;
            private set;
        }
        public string Type
        {
            get;
            private set;
        }
        public double priority
        {
            get;
            private set;
        }
        public DiamondSymbolDefinitionBuilder()
        {
            Name = TextResources.DecodeText("rgNkmk^`nfn_", 58984);
            Type = TextResources.DecodeText("", 58053);
            priority = ChartDataLoader.GetDoubleValue(40);
        }
        public ISymbolDefinition buildSymbolDefinition()
        {
            return new DiamondSymbolDefinition();
        }
        public IInterfaceQuery queryInterface(string id)
        {
            // Answers with itself when id matches either identifier, and null for any other id,
            // including null.
            if (id == TextResources.DecodeText("i_^m}rboPhkplb", 61227) || id == TextResources.DecodeText("i_^m}rboO}fnt", 62477))
                return this;
            return null;
        }
    }
    /// <summary>
    /// Legend symbol drawn as an ellipse filling its bounding box.
    /// </summary>
    internal class DotSymbol : SymbolBase, IDotSymbol, ISymbol
    {
        public IEllipticalArcShape dot
        {
            get;
            private set;
        }
        public DotSymbol(IEllipticalArcShape dot, IStyle2 style, IMatrix matrix, IRectangle boundBox) : base(style, matrix, boundBox)
        {
            this.dot = dot;
        }
        public override void render(IRenderSurface graphics, IRenderState region)
        {
            graphics.beginTransform();
            base.render(graphics, region);
            // The ellipse is given by its centre and two radii, with the optional rotation matrix
            // passed last.
            graphics.drawEllipse(dot.center.X, dot.center.Y, dot.xRadius, dot.yRadius, null, matrix);
            graphics.restoreTransform();
        }
    }
    internal class DotSymbolDefinition : ISymbolDefinition
    {
        public string SymbolType
        {
            get;
            private set;
        }
        public DotSymbolDefinition()
        {
            SymbolType = TextResources.DecodeText("rgcaq}", 57782);
        }
        public ISymbol createSymbol(IRectangle boundBox, IStyle2 style, double? rotationAngle = null, GrapeCity.DataVisualization.Chart.SymbolLayout? layoutMode = null)
        {
            // Radii are half the box width and height, so a 6 by 4 box gives radii 3 and 2 and the
            // ellipse touches every edge of the box.
            var dot = new EllipticalArcShape(boundBox.center, boundBox.width / 2.0, boundBox.height / 2.0, 0.0, 0.0, MathHelpers.TwoPi);
            var newObj = StyleBuilder._buildStyle(null, null, null, null, 1.0, null, null);
            StyleBuilder._applyAllStyle(newObj, style);

            // Same rotation handling as the diamond: no angle leaves matrix null.
            IMatrix matrix = null;
            if (rotationAngle != null)
            {
                matrix = new Matrix(null);
                matrix.rotate(rotationAngle.Value * MathHelper.PI / 180.0, boundBox.center);
            }
            return new DotSymbol(dot, newObj, matrix, boundBox);
        }
    }
    /// <summary>
    /// Builder for dot definitions, following the same pattern as the diamond builder.
    /// </summary>
    internal class DotSymbolDefinitionBuilder : ISymbolDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        public static readonly DotSymbolDefinitionBuilder _dotSymbolDefinitionBuilder = new DotSymbolDefinitionBuilder();
        public string Name
        {
            get;
            private set;
        }
        public string Type
        {
            get;
            private set;
        }
        public double priority
        {
            get;
            private set;
        }
        public DotSymbolDefinitionBuilder()
        {
            Name = TextResources.DecodeText("rgNxmk^`nfn_", 61224);
            Type = TextResources.DecodeText("", 58368);
            priority = ChartDataLoader.GetDoubleValue(55);
        }
        public ISymbolDefinition buildSymbolDefinition()
        {
            return new DotSymbolDefinition();
        }
        public IInterfaceQuery queryInterface(string id)
        {
            // Returns this builder for either identifier and null for anything else.
            if (id == TextResources.DecodeText("i_^m}rboPhkplb", 61965) || id == TextResources.DecodeText("i_^m}rboO}fnt", 61382))
                return this;
            return null;
        }
    }
    internal class ImageSymbol : SymbolBase, IImageSymbol, ISymbol
    {
        public ImageSymbol(IImageInfo image, IStyle2 style, IMatrix matrix, IRectangle boundBox) : base(style, matrix, boundBox)
        {
            this.image = image;
        }
        public IImageInfo image
        {
            get;
            private set;
        }
        public override void render(IRenderSurface graphics, IRenderState region)
        {
            // With no image nothing is drawn, and base.render is skipped as well.
            if (image != null)
            {
                graphics.beginTransform();
                base.render(graphics, region);
                IRectangle drawingRegion;
                // bounds is the rectangle passed at construction, which under the meet layout is
                // already shrunk to the image's aspect ratio.
                drawingRegion = bounds;
                graphics.drawImage(image, drawingRegion.Left, drawingRegion.Top, drawingRegion.width, drawingRegion.height, null, matrix);
                graphics.restoreTransform();
            }
        }
    }
    internal class ImageSymbolDefinition : ISymbolDefinition
    {
        /// <summary>
        /// The same image is reused by every symbol this definition creates.
        /// </summary>
        private readonly IImageInfo _image;
        public string SymbolType
        {
            get;
            private set;
        }
        public ImageSymbolDefinition(string type, IImageInfo image)
        {
            this.SymbolType = type;
            _image = image;
        }
        public ISymbol createSymbol(IRectangle boundBox, IStyle2 style, double? rotationAngle = null, GrapeCity.DataVisualization.Chart.SymbolLayout? layoutMode = null)
        {
            var image = _image;
            // A missing width or height becomes 0, which fails the checks below, so the method
            // returns null.
            var width = EnumHelpers._toNonNullNumber(image.width, 0.0);
            var height = EnumHelpers._toNonNullNumber(image.height, 0.0);

            IStyle2 newObj;
            if (width > 0.0)
            {
                if (height > 0.0)
                {
                    var previewRect = new Rectangle(0.0, 0.0, width, height);

                    // Only an unspecified or Meet layout fits the image inside the box. Any other
                    // layout keeps the full box and lets the image stretch to it.
                    if (layoutMode == null || layoutMode == GrapeCity.DataVisualization.Chart.SymbolLayout.Meet)
                        boundBox = _meetLayout(boundBox, previewRect);

                    newObj = StyleBuilder._buildStyle(null, null, null, null, 1.0, null, null);

                    StyleBuilder._applyAllStyle(newObj, style);
                    IMatrix matrix = null;
                    if (rotationAngle != null)
                    {
                        matrix = new Matrix(null);
                        // The meet layout keeps the box centred, so rotating about boundBox.center
                        // still turns the image about the same point.
                        matrix.rotate(rotationAngle.Value * MathHelper.PI / 180.0, boundBox.center);
                    }

                    return new ImageSymbol(image, newObj, matrix, boundBox);
                }
            }

            // Reached when either image dimension is zero or negative; callers get null instead of
            // a symbol.
            return null;
        }

        /// <summary>
        /// Returns the largest rectangle with the image's aspect ratio that fits inside boundBox,
        /// centred in it. Example: a 100 by 50 box and a 40 by 10 image give ratio 4; the
        /// height-based width of 200 is too wide, so the result is 100 by 25, moved down by 12.5.
        /// </summary>
        private IRectangle _meetLayout(IRectangle boundBox, IRectangle previewRect)
        {
            double width, height;

            // previewRect.height is positive here, because createSymbol calls this only after
            // checking it.
            var aspectRatio = previewRect.width / previewRect.height;

            width = boundBox.height * aspectRatio;
            height = boundBox.height;
            // When height-limited sizing would overflow horizontally, width becomes the limit and
            // height is derived from it instead.
            if (width > boundBox.width)
            {
                width = boundBox.width;
                height = width / aspectRatio;
            }

            var diffWidth = boundBox.width - width;
            var diffHeight = boundBox.height - height;

            var x = boundBox.Left;
            var y = boundBox.Top;

            // One of the two differences is always zero, so only the axis with spare room is
            // centred.
            if (diffWidth > 0.0)
                x += diffWidth / 2.0;

            if (diffHeight > 0.0)
                y += diffHeight / 2.0;

            return new Rectangle(x, y, width, height);
        }
    }
    internal class PathSymbol : SymbolBase, IPathSymbol, ISymbol
    {
        public IPath path
        {
            get;
            private set;
        }
        public GrapeCity.DataVisualization.Options.PathFillType fillType
        {
            get;
            private set;
        }
        /// <summary>
        /// The fill rule defaults to Nonzero when none is given.
        /// </summary>
        public PathSymbol(IPath path, IStyle2 style, IMatrix matrix, IRectangle boundBox, GrapeCity.DataVisualization.Options.PathFillType fillType = GrapeCity.DataVisualization.Options.PathFillType.Nonzero) : base(style, matrix, boundBox)
        {
            this.path = path;
            this.fillType = fillType;
        }
        public override void render(IRenderSurface graphics, IRenderState region)
        {
            graphics.beginTransform();
            base.render(graphics, region);
            // Line cap and join are fixed at Butt and Miter whatever the style says.
            graphics.drawPath(path, fillType, GrapeCity.DataVisualization.Options.LineCap.Butt, GrapeCity.DataVisualization.Options.LineJoin.Miter, null, matrix);
            graphics.restoreTransform();
        }
        /// <summary>
        /// Hit-tests in two stages. The base check is applied first, then a finer test against the
        /// path's fill and outline.
        /// </summary>
        public override bool contains(IPoint p0)
        {
            if (base.contains(p0))
            {
                // The point is made relative to the top-left corner of the symbol's bounds.
                var point = new Point2D(p0.X - bounds.Left, p0.Y - bounds.Top);
                // Stroke width falls back to 1 when there is no style or it has no strokeWidth.
                var strokeWidth = 1.0;
                if (style != null)
                {
                    if (style.strokeWidth != null)
                    {
                        strokeWidth = style.strokeWidth.Value;
                    }
                }

                var bound = PathBoundRectangleBuilder._defaultPathBoundRectangleBuilder._buildPathBoundRectangle(path);
                // Maps into path coordinates by dividing each axis by one entry of matrix.values
                // (0 for X, 4 for Y) and adding the path bound's origin. Example: p0.X 30,
                // bounds.Left 10, values[0] 2 and bound.Left 5 give 20 / 2 + 5 = 15.
                var invertedPoint = new Point2D(point.X / matrix.values[0] + bound.Left, point.Y / matrix.values[4] + bound.Top);

                var tempContext = new HitTester();
                // The fill test runs first, and the stroke test then lets points on the outline,
                // within strokeWidth, count as hits.
                if (tempContext.contain(path, invertedPoint.X, invertedPoint.Y))
                {
                    return true;
                }

                return tempContext.containStroke(path, strokeWidth, invertedPoint.X, invertedPoint.Y);
            }

            return false;
        }
    }
}
