/*
 * Builds a chart legend's item list from the overlays of every plot view related to the given one.
 * UpdateLegend makes two full passes: the first initializes the style of every overlay in every
 * related view, and only then does the second pass ask each overlay's definition for legend item
 * data models. Those models are appended to the legend's shared __items array. InitializeLegend
 * does nothing, so all work happens at update time.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendItemsViewBuilder : LegendBuilderBase<LegendItemsView, ILegendDescriptor>
    {
        public LegendItemsViewBuilder(LegendItemsView view, ILegendDescriptor descriptor) : base(view, descriptor)
        {
        }

        protected override void InitializeLegend(IPlotView2 plotView)
        {
        }

        protected override void UpdateLegend(IPlotView2 plotView)
        {
            // Styles of all overlays are set up before any items are built, so item builders see
            // initialized styles even for overlays in other related views.
            foreach (var relatedView in _legend._findRelatedPlotViews(plotView))
            {
                relatedView._traverseOverlayView<IEventState>(VisitOverlayStyle, null);
            }

            CollectLegendItems(plotView);
        }

        private void InitializeOverlayStyle(IOverlayViewBase overlay)
        {
            overlay._initializeStyle();
        }

        private void CollectLegendItems(IPlotView2 plotView)
        {
            foreach (var relatedView in _legend._findRelatedPlotViews(plotView))
            {
                relatedView._traverseOverlayView<IEventState>(VisitOverlayItems, null);
            }
        }

        private void VisitOverlayStyle(IOverlayViewBase overlay, IEventState state)
        {
            InitializeOverlayStyle(overlay);
        }

        private void VisitOverlayItems(IOverlayViewBase overlay, IEventState state)
        {
            var definition = overlay._getDefinition();
            // Overlays whose definition is not an ILegendOverlayHost add nothing to the legend.
            if (definition is ILegendOverlayHost)
            {
                var items = (definition as ILegendOverlayHost)._getLegendItemsBuilder()._buildLegendItemDataModels(_legend, overlay);
                // A null or empty result is skipped, so __items only grows by non-empty batches,
                // appended in traversal order.
                if (items != null && items.Count > 0)
                {
                    ArrayExtensions.Push(_legend.__items, ArrayExtensions.toArray(items));
                }
            }
        }
    }
}
