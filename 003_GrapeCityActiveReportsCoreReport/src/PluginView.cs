/*
 * Builds coordinate-system views for Sankey definitions. The builder returns a polar
 * SankeyCoordinateSystemView for any SankeyDefinition and null for any other definition. The view
 * exposes its first plot view as the radial Sankey plot view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SankeyCoordinateSystemView<T0> : PolarCoordinateSystem<T0>, ISankeyRadialCoordinateView, IPolarCoordinateSystemView, ICoordinateSystemView, IView, IInterfaceQuery, IIdentifiable, IDisposableView, IChartBinding where T0 : SankeyDefinition
    {
        public SankeyCoordinateSystemView(IPlotView plotView, T0 definition) : base(plotView, definition)
        { }

        public ISankeyRadialPlotView _getSankeyPlotView()
        {
            // Only the first plot view is consulted, and the as-cast yields null when it is not a
            // radial Sankey plot view.
            return ArrayExtensions.Get<IPlotViewBase>(_getPlotViews(), 0) as ISankeyRadialPlotView;
        }
    }

    internal class CoordinateSystemViewBuilder : ICoordinateSystemViewBuilder
    {
        public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
        {
            if ((definition as SankeyDefinition) != null)
            {
                var sankey = (definition as SankeyDefinition);
                return new SankeyCoordinateSystemView<SankeyDefinition>(plotView, sankey);
            }
            return null;
        }

        /// <summary>
        /// One shared builder instance; it holds no state of its own.
        /// </summary>
        public static readonly CoordinateSystemViewBuilder _defaultBuilder = new CoordinateSystemViewBuilder();
    }
}
