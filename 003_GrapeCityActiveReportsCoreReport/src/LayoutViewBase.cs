namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A view of plots drawn inside another chart element (a data point's label): lays out and
    /// renders its layout views as labels within its content rectangle.
    /// </summary>
    internal abstract class LayoutViewBase<TOwner, TDefinition> : ViewBase<TOwner, TDefinition>
        where TOwner : IView where TDefinition : IChartModel
    {
        protected LayoutViewBase(TOwner owner, TDefinition definition) : base(owner, definition)
        {
        }

        protected abstract void LayoutLabels(IRenderSurface surface, IRectangle bounds, IRenderState state);

        protected abstract void RenderLabels(IRenderSurface surface, IRectangle bounds, IRenderState state);

        protected override string GetViewName()
        {
            return null;
        }

        protected override void LayoutPlotArea(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
            LayoutLabels(surface, rectangle, state);
        }

        protected override void RenderContent(IRenderSurface surface, IRectangle rectangle, IRenderState state)
        {
            RenderLabels(surface, rectangle, state);
        }
    }
}
