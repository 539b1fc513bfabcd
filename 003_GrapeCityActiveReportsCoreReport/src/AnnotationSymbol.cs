/*
 * Draws a legend symbol for a chart annotation: a square path element built from two path
 * expressions, given a dashed stroke one unit wide and pinned to the center of the legend cell.
 * The constructor builds the stroke style once. Each render call then builds a new element,
 * applies that style, lays the element out and draws it, all between saving and restoring the
 * transform.
 */
using System;
using System.Collections.Generic;
using GrapeCity.Documents.Drawing.Internal;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Legend;
using GrapeCity.DataVisualization.ExpressionParser;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Svg;
using GrapeCity.DataVisualization.TypeConvert;
using GrapeCity.DataVisualization.VisualElements;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AnnotationSymbol : LegendSymbol, IAnnotationStyleHolder, ILegendSymbol
    {
        #region props
        /// <summary>
        /// Built once in the constructor and applied to every element this symbol renders.
        /// </summary>
        public IStyle2 _annotationStyle { get; private set; }

        #endregion

        public AnnotationSymbol()
            : base(null, OverlayLegendStyleBuilder._overlayLegendSymbolStyleBuilder())
        {
            _annotationStyle = StyleBuilder._buildStrokeStyle(null, SR.LegendSymbolLineDashArray, 1, null, null);
        }

        public override void render(IRenderSurface svgPath, IRectangle size, IRenderState context)
        {
            svgPath.beginTransform();

            var paths = new List<IPath>();
            paths.Add(ChartPathBuilder._defaultPathBuilder._buildPathFromExpression(SR.PathExpressionCenterLineIntervalCircle));
            paths.Add(ChartPathBuilder._defaultPathBuilder._buildPathFromExpression(SR.PathExpressionCenterLineCross));

            // Uses the shorter side so the symbol stays square and fits the cell: a 30 by 20 cell
            // gives a 20 by 20 element.
            double r = Math.Min(size.width, size.height);

            var annotation = new PathElement()
            {
                position = AnnotationPosition.Inside,
                paths = paths,
                width = r,
                height = r,
                join = new Point2D(0, 0)
            };

            annotation._applyCustomStyle(_annotationStyle);
            // Anchors the element at the cell center, so its placement does not depend on the
            // cell's corner.
            annotation._bindAttachmentAgent(new FixedPointAgent(size.center));
            // Layout runs before render, and each call gets a new state object.
            annotation._layout(svgPath, new ChartElementState());
            annotation._render(svgPath, new ChartElementState());

            svgPath.restoreTransform();
        }
    }
}
