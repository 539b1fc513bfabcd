/*
 * Positions and draws a boxed label. When both translate offsets are set, it lays out its
 * expressions once, moves them, and has the default label adjuster fit them against the plot area
 * rectangle. Otherwise it uses the base layout. Rendering draws a background rectangle over the
 * computed bounds and then the inherited content, all inside one transform scope.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class LabelBoxView : CartesianFunctionalTrendlineOverlayItem
    {
        private double? _translateX;

        private double? _translateY;

        private BackgroundStyle _legendBackgroundBorder;

        public override void _layout(IRenderSurface gCLayoutContext0, List<IPoint> points, List<double> xs, List<double> ys)
        {
            // Both offsets must be present. If either is null, the base layout runs and neither
            // offset is used.
            if (_translateX.HasValue && _translateY.HasValue)
            {
                // Bounds are computed only on the first pass, and later layouts reuse that
                // measurement.
                if (bounds == null)
                {
                    bounds = LayoutExpressions(gCLayoutContext0, expressionItems);
                }
                _translate(_translateX.Value, _translateY.Value);
                ICartesianGroupView cartesianGroupView = Owner._getCartesianGroupView();
                ILabelAdjuster gCLabelAdjustmentPolicy = LabelAdjustmentPolicy._defaultLabelAdjustmentPolicy();
                // The adjuster gets the plot area rectangle, reached through the owner's group,
                // plot and layout views in turn.
                gCLabelAdjustmentPolicy.adjustLabel(this, bounds, cartesianGroupView._getCartesianPlotView()._getLayoutView()._getPlotAreaView()._getRectangle());
                return;
            }
            base._layout(gCLayoutContext0, points, xs, ys);
        }

        protected override void RenderContent(IRenderSurface gCRenderingContext0, IRenderState state)
        {
            // Every style change below sits between this call and restoreTransform, so the fill
            // and border settings stay inside this render.
            gCRenderingContext0.beginTransform();
            StyleBuilder._applyFill(gCRenderingContext0, ChartColor.None());
            ChartOptionConverter._applyStyleOption(gCRenderingContext0, _legendBackgroundBorder);
            gCRenderingContext0.drawRect(bounds.Left, bounds.Top, bounds.width, bounds.height, null, null);
            // The default border style is applied after the rectangle is drawn, so the legend
            // background border setting affects only that rectangle and not the base content.
            StyleBuilder._applyStyle(gCRenderingContext0, BorderStyles._defaultBorderStyle());
            base.RenderContent(gCRenderingContext0, state);
            gCRenderingContext0.restoreTransform();
        }
    }
}
