/*
 * Common base for legend symbols, holding the style, an optional transform matrix and the
 * rectangle the symbol was built for. Subclasses call render here to apply the style to the
 * surface before they draw, and contains tests a point against the stored rectangle.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class SymbolBase : ISymbol
    {
        private IStyle2 symbolStyle;
        private IMatrix symbolMatrix;

        protected readonly IRectangle bounds;

        public IStyle2 style
        {
            get
            {
                return symbolStyle;
            }
            private set
            {
                symbolStyle = value;
            }
        }

        /// <summary>
        /// Unlike style, the matrix can be replaced after construction, and the shown subclasses
        /// pass null when no angle was requested.
        /// </summary>
        public IMatrix matrix
        {
            get { return symbolMatrix; }
            set { symbolMatrix = value; }
        }

        public SymbolBase(IStyle2 style, IMatrix matrix, IRectangle originalRectangle)
        {
            this.style = style;
            bounds = originalRectangle;
            this.matrix = matrix;
        }

        public virtual void render(IRenderSurface context, IRenderState geometryRenderer)
        {
            StyleBuilder._applyStyle(context, style);
        }

        public virtual bool contains(IPoint point)
        {
            // Hit testing uses the stored rectangle without the matrix, and a symbol built without
            // a rectangle contains no point.
            return bounds == null ? false : bounds.contains(point);
        }
    }
}
