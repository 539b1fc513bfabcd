/*
 * A line overlay definition that decides whether a plot gets a LineAnnotationOverlayView and
 * supplies the builder for its legend items.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NeedleOverlayBase<T0> : AnnotationOverlayDefinition<T0>, ILineOverlayDefinition, IAnnotationDefinition, IOverlayDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost, ILegendOverlayHost
        where T0 : LineOverlayOption
    {
        public NeedleOverlayBase(IPlotDefinition2 overlayLib, T0 option)
            : base(overlayLib, option)
        {
        }

        public LineOverlayOption _getLineOverlayOption()
        {
            return (LineOverlayOption)_getAnnotationOverlayOption();
        }

        public override IOverlayViewBase _buildOverlayView(IPlotViewBase viewFactory)
        {
            // A view is built only when the option type is PolyLineOverlayOption and the plot view
            // is cartesian but not an ITextGroupView; otherwise null means there is no view.
            if (_getLineOverlayOption().type == "PolyLineOverlayOption")
            {
                if ((viewFactory is ITextGroupView) == false && viewFactory is ICartesianPlotView)
                {
                    return new LineAnnotationOverlayView(viewFactory as ICartesianPlotView, this);
                }
            }

            return null;
        }

        public override ILegendItemBuilder _getLegendItemsBuilder()
        {
            // A new builder is made on each call; it holds no state.
            return new LineOverlayLegendItemsBuilder();
        }
    }
}
