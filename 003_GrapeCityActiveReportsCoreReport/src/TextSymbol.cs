/*
 * Holds the marker options and size for a text annotation's symbol and draws it as a triangle.
 * Setting symbol stores either a clone of the options or fresh defaults for null, and resolves its
 * width and height into the size object. _available reports whether the shape is one of the two
 * composite shape names listed in the constructor. _render draws only those two shapes, turning
 * the Graph shape by pi about the rectangle's center.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextSymbol
    {
        private readonly List<string> availableShapes;
        private readonly ISize symbolSize;
        private IMarkerOptions markerOptions;

        public bool _available()
        {
            // The shape must match a listed name exactly, using string equality.
            if (availableShapes.IndexOf(markerOptions.shape) >= 0)
            {
                return true;
            }

            return false;
        }

        public ISize size => symbolSize;

        public IMarkerOptions symbol
        {
            get
            {
                return markerOptions;
            }
            set
            {
                // The size is recomputed on every set, so width and height always follow the
                // latest options.
                markerOptions = ((value == null) ? new MarkerOptions2(null, null) : TextSymbolOptionCloneMaker._textPlotTextSymbolOptionCloneMarker._cloneOf(value));
                double? value2 = markerOptions.width;
                double? value3 = markerOptions.height;
                symbolSize.width = ResolveDimension(value2);
                symbolSize.height = ResolveDimension(value3);
            }
        }

        /// <summary>
        /// A NaN, null or negative dimension falls back to 30, while zero is kept; for example, -2
        /// gives 30 and 0 gives 0.
        /// </summary>
        private double ResolveDimension(double? dimension)
        {
            if (!DoubleHelper.isNaN(dimension))
            {
                if (dimension.HasValue)
                {
                    if (dimension.Value >= 0.0)
                    {
                        return dimension.Value;
                    }
                }
            }

            return 30.0;
        }

        public TextSymbol(IMarkerOptions symbol = null)
        {
            availableShapes = new List<string>
            {
                "PRGECommon.TextPlot.TextSymbol.CompositeShape:CompositeShapes.Graph",
                "PRGECommon.TextPlot.TextSymbol.CompositeShape:CompositeShapes.LineMarker"
            };
            // This starting 30 by 30 size is overwritten at once by the symbol setter on the next
            // line.
            symbolSize = new RegionSize(30.0, 30.0);
            this.symbol = symbol;
        }

        public void _render(IRenderSurface context, IRectangle rect, IStyle2 style)
        {
            if (_available())
            {
                if (symbol.shape == "PRGECommon.TextPlot.TextSymbol.CompositeShape:CompositeShapes.Graph")
                {
                    IMatrix matrix = new Matrix(null);
                    // A rotation of pi (half a turn) about the center flips the upward triangle so
                    // it points down.
                    matrix.rotate(System.Math.PI, rect.center);
                    context.drawGroup(null, null, matrix, delegate (IRenderSurface c)
                    {
                        DrawSymbol(c, rect, style);
                    });
                    return;
                }

                // Shapes that pass _available but match neither name would draw nothing here.
                if (symbol.shape == "PRGECommon.TextPlot.TextSymbol.CompositeShape:CompositeShapes.LineMarker")
                {
                    DrawSymbol(context, rect, style);
                }
            }
        }

        private void DrawSymbol(IRenderSurface context, IRectangle rect, IStyle2 style)
        {
            // The three vertices are top center, bottom left and bottom right, which form an
            // upward-pointing triangle filling the rectangle.
            List<double> xPoints = new List<double>
            {
                rect.center.x,
                rect.Left,
                rect.right
            };
            List<double> yPoints = new List<double>
            {
                rect.Top,
                rect.bottom,
                rect.bottom
            };
            // beginTransform and restoreTransform enclose the style change so that it does not
            // carry over to later drawing.
            context.beginTransform();
            StyleBuilder._applyStyle(context, style);
            context.drawPolygon(xPoints, yPoints, null, null);
            context.restoreTransform();
        }
    }
}
