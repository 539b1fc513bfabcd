/*
 * Builds legend entries for a trendline overlay: one custom-title item for each label view that
 * has both a label and a legend. All items share one formatter built from the chart's plugin
 * collection.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class LegendItemsBuilder2 : ILegendItemBuilder
    {
        public List<LegendItemBase> _buildLegendItemDataModels(LegendItemsView view, IOverlayViewBase overlayView)
        {
            var items = new List<LegendItemBase>();
            // Any overlay that is not a trendline overlay yields an empty list.
            if ((((object)(overlayView) is ITrendlineOverlay) ? 0 : 1) == 0)
            {
                List<ITrendlineLabelView> labelViews = ArrayExtensions.asArray<ITrendlineLabelView>(((object)(overlayView) as ITrendlineOverlay)._itemViews());
                IFormatter formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, view._getDefinition()._pluginCollection);
                foreach (ITrendlineLabelView labelView in labelViews)
                {
                    if (labelView._label() != null)
                    {
                        if (labelView._hasLegend())
                        {
                            // The title provider's lambda calls _label() again each time it runs,
                            // so the title follows the label view rather than a value copied here;
                            // foreach gives each closure its own labelView.
                            ArrayExtensions.Push(items, new CustomTitleLegendItem(view, new LegendTitleProvider(() => {return labelView._label(); }), labelView.getSymbol(), formatter));
                        }
                    }
                }
            }
            return items;
        }
    }
}
