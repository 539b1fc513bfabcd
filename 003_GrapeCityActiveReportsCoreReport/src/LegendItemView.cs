/*
 * A size legend view whose content is a color-bar container holding a radial shape icon; its
 * overlay pass renders that content view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendItemView : LegendViewBase<ISizeLegend>
    {
        public LegendItemView(IPlotView2 plotView, ISizeLegend legend) : base(plotView, legend)
        {
        }

        protected override ILegendContainerView CreateContentView()
        {
            // The radial shape gets this view as its owner, and it reads the owner's orientation
            // while it measures and lays out.
            return new ColorBarContentView(this, new RadialShapeView(this));
        }

        protected override void RenderOverlay(IRenderSurface gCRenderingContext0, IRenderState state)
        {
            _contentView()._render(gCRenderingContext0, state);
        }
    }
}
