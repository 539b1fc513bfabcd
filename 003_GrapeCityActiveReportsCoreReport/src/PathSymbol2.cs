/*
 * Turns a vector path into a legend symbol that fills a requested rectangle. The constructor
 * stores the path, and createSymbol measures the path's bounds. It builds a style from fixed
 * defaults with the caller's style applied over them, and may shrink the target rectangle to the
 * path's proportions. It then passes the path, that style and a matrix mapping the path bounds
 * onto the rectangle to a PathSymbol filled by the nonzero rule.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PathSymbol2 : ISymbolDefinition
    {
        private readonly IPath path;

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

        public PathSymbol2(string type, IPath originalPath)
        {
            this.SymbolType = type;

            // When no path is given, the path built by the default path builder from a null
            // argument is used instead.
            path = (originalPath != null) ? originalPath : ChartPathBuilder._defaultPathBuilder._buildPath(null);
        }

        public ISymbol createSymbol(IRectangle rectangle, IStyle2 style, double? angle = null, SymbolLayout? symbolLayout = null)
        {
            double? emptyValue;
            emptyValue = null;

            IStyle2 symbolStyle = null;
            IRectangle pathBounds = PathBoundRectangleBuilder._defaultPathBoundRectangleBuilder._buildPathBoundRectangle(path);

            // The caller's style is applied on top of a newly built default style rather than used
            // directly, so the incoming style object is not the one handed to the symbol.
            symbolStyle = StyleBuilder._buildStyle(emptyValue, null, emptyValue, null, 1, null, false);
            StyleBuilder._applyAllStyle(symbolStyle, style);

            // Only a missing or Default layout keeps the path's proportions; any other layout maps
            // the path onto the full rectangle, stretching it if the shapes differ.
            if (symbolLayout == null || symbolLayout == SymbolLayout.Default)
            {
                rectangle = fitToAspectRatio(rectangle, pathBounds);
            }

            var transformMatrix = createTransformMatrix(pathBounds, rectangle, angle);
            return new PathSymbol(path, symbolStyle, transformMatrix, rectangle, PathFillType.ByNonzeroRule);
        }

        private IMatrix createTransformMatrix(IRectangle sourceRectange, IRectangle destRectangle, double? angle)
        {
            var scaleX = destRectangle.width / sourceRectange.width;
            var scaleY = destRectangle.height / sourceRectange.height;

            Matrix matrix = new Matrix();
            // The matrix first moves the path centre onto the destination centre, then optionally
            // rotates by the angle converted from degrees (90 becomes π/2), and last scales about
            // the source centre.
            matrix.translate(destRectangle.center.X - sourceRectange.center.X,
                destRectangle.center.Y - sourceRectange.center.Y);

            if (angle != null)
                matrix.rotate(angle.Value * System.Math.PI / 180, sourceRectange.center);

            PointTransforms._scaleAt(matrix, scaleX, scaleY, sourceRectange.center);

            return matrix;
        }

        private IRectangle fitToAspectRatio(IRectangle rectangle, IRectangle originalRectangle)
        {
            // A path with zero width or height has no usable ratio, so the rectangle is returned
            // unchanged.
            if (originalRectangle.width == 0 || originalRectangle.height == 0)
                return rectangle;

            var originalRatio = originalRectangle.width / originalRectangle.height;

            // The first try uses the full height. For a 10×20 rectangle and an 8×4 path (ratio 2),
            // width would be 40, which exceeds 10, so width becomes 10 and height 5.
            var width = rectangle.height * originalRatio;
            var height = rectangle.height;
            var left = rectangle.Left;
            var top = rectangle.Top;

            var dH = new[] { 0.0, 0.0 };

            if (width > rectangle.width)
            {
                width = rectangle.width;
                height = width / originalRatio;
            }

            // Leftover space on each axis is split evenly so the fitted shape stays centred; in
            // the example above top moves down by 7.5.
            dH[0] = rectangle.width - width;
            dH[1] = rectangle.height - height;

            if (dH[0] > 0)
                left += dH[0] / 2;

            if (dH[1] > 0)
                top += dH[1] / 2;

            return new Rectangle(left, top, width, height);
        }
    }
}
