/*
 * Legend symbol for cartesian line series: a horizontal stroke across the middle of the item
 * bounds, with the base class marker drawn on top when symbols are shown. Visibility starts from
 * the constructor flag and can be overridden by the related series style in OnSymbolChanged, which
 * also merges that style into the data point options used to build the line style.
 */
using GrapeCity.DataVisualization.Options;
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class CartesianLineLegendSymbol : LineLegendSymbolBase
    {
        private readonly bool defaultShowSymbol;
        private System.Nullable<bool> showSymbolOverride;

        public CartesianLineLegendSymbol(bool showSymbol) : base(CartesianLineLegendSymbolStyleBuilder._cartesianLineLegendSymbolStyleBuilder()) {
            this.defaultShowSymbol = showSymbol;
        }

        /// <summary>
        /// The override, when set, wins over the constructor default.
        /// </summary>
        public override bool _showSymbol()
        {
            if (this.showSymbolOverride == null)
            {
                return this.defaultShowSymbol;
            }
            else
            {
                return this.showSymbolOverride.Value;
            }
        }

        protected override void OnSymbolChanged()
        {
            var itemView = _legendItemView();
            // Reset before each recomputation so a stale override is dropped when the legend is a
            // Series legend or no related series style exists.
            showSymbolOverride = null;

            if (!LegendTypeChecker._isType(itemView.Data._legend, LegendType.Series))
            {
                var seriesStyle = LegendTypeChecker._getRelativedSeriesViewStyle(this);

                if (seriesStyle != null)
                {
                    StyleOptionMerger._mergeDataPointStyleOption(_getDataPointStyleOption(), seriesStyle);

                    showSymbolOverride = (seriesStyle as global::SeriesStyle)?.symbols;
                }
            }
        }

        public override void render(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            var legendView = _legendItemView();

            // Size legends skip the line and use only the base rendering.
            if (LegendTypeChecker._isType(legendView.Data._legend, LegendType.Size))
            {
                base.render(surface, bounds, state);
                return;
            }


            // The transform brackets the stroke settings so they are restored before the base
            // class draws the marker.
            surface.beginTransform();

            IStyle2 lineStyle = null;

            var lineStyleBuilder = symbolStyleBuilder as ILineLegendSymbolStyleBuilder;

            lineStyle = lineStyleBuilder._buildLegendSymbolLineStyle(this, state);

            // A width of 1 applies unless the built line style sets its own.
            surface.strokeWidth = 1;

            StyleBuilder._applyStyle(surface, lineStyle);

            IColor stroke;

            stroke = surface.stroke;

            // Gradient strokes are painted as a filled rectangle rather than a stroked line.
            if (stroke is LinearGradient || stroke is RadialGradient)
            {
                DrawLineAsRect(surface, bounds.Left, bounds.Top + bounds.height / 2, bounds.width);
            }
            else
            {
                surface.drawLine(bounds.Left, bounds.Top + bounds.height / 2, bounds.right, bounds.Top + bounds.height / 2, null, null);
            }

            surface.restoreTransform();

            // The marker is drawn after the line and outside its transform, so it sits on top with
            // its own styling.
            if (_showSymbol())
            {
                base.render(surface, bounds, state);
            }
        }
        /// <summary>
        /// Draws a bar of height strokeWidth centred on middle; for strokeWidth 4 and middle 10 the
        /// rectangle spans y 8 to 12. Nothing is drawn when the width is null or not positive.
        /// </summary>
        private void DrawLineAsRect(IRenderSurface surface, double left, double middle, double width)
        {
            //绘制线条
            var strokeWidth = surface.strokeWidth;

            if (strokeWidth != null)
            {
                if (strokeWidth > 0)
                {
                    surface.beginTransform();

                    // Fill takes the stroke paint and the stroke width goes to 0 so only the
                    // filled shape shows; restoreTransform undoes both.
                    surface.fill = surface.stroke;

                    surface.strokeWidth = 0;

                    surface.drawRect(left, middle - (double)strokeWidth / 2, width, (double)strokeWidth, null, null);

                    surface.restoreTransform();
                }
            }
        }
    }
}
