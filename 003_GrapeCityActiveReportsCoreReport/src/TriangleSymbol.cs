/*
 * Draws a triangle legend marker. Inside one transform bracket it applies the base style, splits
 * the triangle's points into separate X and Y lists, and draws them as a polygon with the symbol's
 * matrix, which is null when no rotation was requested.
 */
using GrapeCity.DataVisualization.Options;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TriangleSymbol : SymbolBase, ITriangleSymbol, ISymbol
    {
        private IPolylineShape trianglePolyline;

        public IPolylineShape triangle
        {
            get
            {
                return trianglePolyline;
            }
            private set
            {
                trianglePolyline = value;
            }
        }

        public TriangleSymbol(IPolylineShape triangle, IStyle2 style, IMatrix matrix, IRectangle originalRectangle) : base(style, matrix, originalRectangle)
        {
            this.triangle = triangle;
        }

        public override void render(IRenderSurface context, IRenderState geometryRenderer)
        {
            context.beginTransform();
            base.render(context, geometryRenderer);

            // The points are split into two parallel lists in their stored order because
            // drawPolygon takes X and Y coordinates separately.
            var xValues = triangle.points.Select(point => point.X).ToList();
            var yValues = triangle.points.Select(point => point.Y).ToList();

            context.drawPolygon(xValues, yValues, null, matrix);
            context.restoreTransform();
        }
    }
}
