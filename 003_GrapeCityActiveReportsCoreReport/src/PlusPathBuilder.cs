/*
 * Builds and draws the plus-shaped legend marker. PlusSymbolDefinition.createSymbol derives two
 * segments from the target rectangle, a vertical and a horizontal one, each reaching 40% of the
 * size on either side of the centre. It builds a style from defaults with the caller's style
 * applied over them, and adds a rotation matrix only when an angle is given. PlusSymbol then draws
 * both segments inside one beginTransform/restoreTransform pair, passing that matrix to each
 * drawLine call.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PlusSymbol : SymbolBase, IPlusSymbol, ISymbol
    {
        private IPolygonShape firstLine;
        private IPolygonShape secondLine;

        public IPolygonShape plusLine1
        {
            get
            {
                return firstLine;
            }
            private set
            {
                firstLine = value;
            }
        }

        public IPolygonShape plusLine2
        {
            get
            {
                return secondLine;
            }
            private set
            {
                secondLine = value;
            }
        }

        public PlusSymbol(IPolygonShape plusLine1, IPolygonShape plusLine2, IStyle2 style, IMatrix matrix, IRectangle originalRectangle) : base(style, matrix, originalRectangle)
        {
            this.plusLine1 = plusLine1;
            this.plusLine2 = plusLine2;
        }

        /// <summary>
        /// Only the first two points of each line are drawn, and a line with fewer than two points
        /// is skipped. The style is applied through base.render inside the first line's branch,
        /// before either segment is drawn.
        /// </summary>
        public override void render(IRenderSurface context, IRenderState geometryRenderer)
        {
            // Drawing is bracketed by beginTransform and restoreTransform, which must stay paired
            // on every path through this method.
            context.beginTransform();

            if (plusLine1.points.Count >= 2)
            {
                IPoint startPoint = plusLine1.points[0];
                IPoint endPoint = plusLine1.points[1];

                base.render(context, geometryRenderer);
                context.drawLine(startPoint.X, startPoint.Y, endPoint.X, endPoint.Y, null, matrix);
            }

            if (plusLine2.points.Count >= 2)
            {
                IPoint otherPoint = plusLine2.points[0];
                IPoint centerPoint = plusLine2.points[1];

                context.drawLine(otherPoint.X, otherPoint.Y, centerPoint.X, centerPoint.Y, null, matrix);
            }

            context.restoreTransform();
        }
    }

    internal class PlusSymbolDefinition : ISymbolDefinition
    {
        private string symbolType;

        public string SymbolType
        {
            get
            {
                return symbolType;
            }
            private set
            {
                symbolType = value;
            }
        }

        public PlusSymbolDefinition()
        {
            // The type string identifies this definition and is the same value its builder
            // registers as its plugin name.
            SymbolType = "Plus";
        }

        public ISymbol createSymbol(IRectangle rectangle, IStyle2 style, double? angle = null, SymbolLayout? symbolLayout = null)
        {
            PolylineShape verticalLine = null;
            PolylineShape horizontalLine = null;
            IStyle2 symbolStyle = null;
            IMatrix matrix = null;

            double? emptyValue = null;
            symbolStyle = StyleBuilder._buildStyle(emptyValue, null, emptyValue, null, 3, null, null);
            StyleBuilder._applyAllStyle(symbolStyle, style);

            var verticalPoints = new List<IPoint>();
            // Example: a 10×10 rectangle centred at (5,5) gives a vertical segment from (5,9) to
            // (5,1) and a horizontal one from (9,5) to (1,5), so the plus spans 80% of each side.
            verticalPoints.Push(new Point2D(rectangle.center.X, rectangle.center.Y + rectangle.height * 0.4));
            verticalPoints.Push(new Point2D(rectangle.center.X, rectangle.center.Y - rectangle.height * 0.4));
            // The stroke width is read from the merged style, so both segments carry the width
            // that results after the caller's style is applied.
            verticalLine = new PolylineShape(verticalPoints, symbolStyle.strokeWidth);

            var horizontalPoints = new List<IPoint>();
            horizontalPoints.Push(new Point2D(rectangle.center.X + rectangle.width * 0.4, rectangle.center.Y));
            horizontalPoints.Push(new Point2D(rectangle.center.X - rectangle.width * 0.4, rectangle.center.Y));
            horizontalLine = new PolylineShape(horizontalPoints, symbolStyle.strokeWidth);

            // Without an angle the matrix stays null and is stored as null in the symbol. With an
            // angle, degrees become radians and the rotation pivots on the rectangle centre.
            if (angle != null)
            {
                matrix = new Matrix();
                matrix.rotate(angle.Value * System.Math.PI / 180, rectangle.center);
            }

            return new PlusSymbol(verticalLine, horizontalLine, symbolStyle, matrix, rectangle);
        }
    }
}
