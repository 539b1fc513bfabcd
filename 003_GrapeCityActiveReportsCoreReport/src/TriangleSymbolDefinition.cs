/*
 * Creates the triangle legend symbol. createSymbol places the apex at the top centre of the
 * rectangle and the base across its full width, then builds a style from defaults with the
 * caller's style applied over them. It adds a rotation about the rectangle centre only when an
 * angle is given, and wraps the result in a TriangleSymbol.
 */
using GrapeCity.DataVisualization.Chart;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TriangleSymbolDefinition : ISymbolDefinition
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

        public TriangleSymbolDefinition()
        {
            SymbolType = "Triangle";
        }

        public ISymbol createSymbol(IRectangle rectangle, IStyle2 style, double? angle = null, SymbolLayout? symbolLayout = null)
        {
            var heightRatio = 1.449D;

            // The base sits width / 2 / 1.449 below the top, so the triangle's height follows the
            // rectangle's width rather than its height; for a rectangle 29 wide with top 0 the
            // base lies at about y = 10.
            var leftPoint = new Point2D(rectangle.Left, rectangle.width / 2 / heightRatio + rectangle.Top);
            var rightPoint = new Point2D(rectangle.right, leftPoint.Y);
            var topPoint = new Point2D(rectangle.Left + rectangle.width / 2, rectangle.Top);

            // Points are added in the order left, right, apex, and the symbol draws them in that
            // order.
            var points = new List<IPoint>();
            points.Push(leftPoint);
            points.Push(rightPoint);
            points.Push(topPoint);

            var trianglePolygon = new PolygonShape2(points);

            var symbolStyle = StyleBuilder._buildStyle(null, null, null, null, 1, null, null);
            StyleBuilder._applyAllStyle(symbolStyle, style);

            IMatrix matrix = null;
            if (angle != null)
            {
                matrix = new Matrix();
                matrix.rotate(angle.Value * System.Math.PI / 180, rectangle.center);
            }

            return new TriangleSymbol(trianglePolygon, symbolStyle, matrix, rectangle);
        }
    }
}
