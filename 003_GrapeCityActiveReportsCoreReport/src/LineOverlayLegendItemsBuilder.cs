/*
 * Builds legend items for a line annotation overlay by handing its view to
 * AnnotationLabelGenerator, but only when the annotation's options define a label.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LineOverlayLegendItemsBuilder : ILegendItemBuilder
    {
        public List<LegendItemBase> _buildLegendItemDataModels(LegendItemsView bounds, IOverlayViewBase overlayView)
        {
            if (overlayView is IAnnotationViewDefinition)
            {
                var lineView = overlayView as IAnnotationViewDefinition;
                return _generateLegendItems(lineView._getAnnotationOverlayDefinition(), lineView, bounds);
            }

            // Views that aren't annotation views get an empty list.
            return new List<LegendItemBase>();
        }

        public List<LegendItemBase> _generateLegendItems(IAnnotationDefinition overlayDefinition, IAnnotationViewDefinition overlayView, IItemizedLegend bounds)
        {
            if (overlayDefinition._getAnnotationOverlayOption().label != null)
            {
                return new AnnotationLabelGenerator(overlayView)._generate(bounds);
            }

            // Without a label this returns null rather than an empty list, so callers must check
            // for it.
            return null;
        }
    }
}
