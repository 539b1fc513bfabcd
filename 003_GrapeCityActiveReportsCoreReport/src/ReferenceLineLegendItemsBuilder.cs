/*
 * Builds legend entries for reference lines. For a reference-line overlay it adds one
 * CustomTitleLegendItem per item view that has a legend, all sharing one string formatter from the
 * legend definition's plugin collection. Any other overlay yields an empty list.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ReferenceLineLegendItemsBuilder : ILegendItemBuilder
    {
        public List<LegendItemBase> _buildLegendItemDataModels(LegendItemsView legend, IOverlayViewBase overlayView)
        {
            List<LegendItemBase> legendItemDataModels = new List<LegendItemBase>();
            if (overlayView is IReferenceLineOverlay referenceLineOverlay)
            {
                var itemsViews = referenceLineOverlay._itemViews().asArray<IReferenceLineView>();
                var formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null,legend._getDefinition()._pluginCollection);
                foreach (var view in itemsViews)
                {
                    if (view._hasLegend())
                    {
                        // The label is passed as a delegate, so it is read when the legend item
                        // asks for it rather than when the item is built.
                        legendItemDataModels.Push(new CustomTitleLegendItem(legend,
                            () => view._getLegendLabel(), view.getSymbol(), formatter));
                    }
                }
            }
            return legendItemDataModels;
        }
    }
}
