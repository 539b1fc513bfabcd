/*
 * Holds the connector items for a bar-line overlay and the stroke style they draw with. After the
 * base item views are built, it adds one ConnectorItemView for each group view. The style is built
 * on first request: the default stroke style (width 1) is cloned, the overlay option's line style
 * is applied over it, and the result is kept in _barLineStyle for later calls.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class BarLineOverlayView2 : OverlayViewBase<IBarSeriesView, IBarLineOverlayOwner>, IBarLineStyleOverlay
    {
        private IStyle2 _barLineStyle;
        public BarLineOverlayView2(IBarSeriesView mark, IBarLineOverlayOwner parent) : base(mark, parent) { }
        protected override IStyle2 CreateDefaultStyle()
        {
            return (StyleBuilder._buildStrokeStyle(default(double?), "", 1, null, default(bool?)));
        }
        protected void AddConnectorItem(GroupView groupView)
        {
            var barLineItemView = new ConnectorItemView(this, groupView);
            ArrayExtensions.Push(_itemViews(), new IChartElement[] { barLineItemView });
        }
        public override void _buildOverlayItemViews()
        {
            base._buildOverlayItemViews();
            foreach (var groupView in _getGroupViews())
            {
                AddConnectorItem(groupView);
            }
        }
        public override void useData()
        {
        }
        private IStyle2 BuildBarLineStyle()
        {
            var defaultSeriesFillStyle = ShapeStyleCloner._styleCloneMaker._cloneOf(_getDefaultStyle());
            ChartOptionConverter._applyLineStyleFromStyleOption(defaultSeriesFillStyle, definition._getBarLineOverlayOption().style);
            return defaultSeriesFillStyle;
        }
        public IStyle2 _getBarLineStyle()
        {
            // The style is built once, on the first call; later calls return the stored instance,
            // so any change to the overlay option after that point is not reflected here.
            if (_barLineStyle == null)
            {
                _barLineStyle = BuildBarLineStyle();
            }
            return (_barLineStyle);
        }
    }
}
