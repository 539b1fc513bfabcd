using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The constructor LegendLayerViewBuilder calls: the four side lists as the back layer builds them (a null builder
    /// takes the side's default), and the layer's own legend list from the last builder, if one is given.
    /// </summary>
    internal partial class LegendLayerView
    {
        public LegendLayerView(IPlotView2 plotView, ILegendOptions options, List<ILegendView> legendViews, ILegendListViewBuilder leftBuilder, ILegendListViewBuilder rightBuilder, ILegendListViewBuilder topBuilder, ILegendListViewBuilder bottomBuilder, ILegendListViewBuilder listBuilder)
            : base(plotView, legendViews, leftBuilder, rightBuilder, topBuilder, bottomBuilder)
        {
            _legendOption = options;
            _legendListView = listBuilder?._buildLegendListView(this, legendViews);
        }
    }
}
