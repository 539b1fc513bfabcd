/*
 * Turns an annotation overlay into legend item models. _buildLegendItemDataModels accepts any
 * overlay view and, only when it is an IAnnotationViewDefinition, passes that view's definition on
 * to _generateLegendItems, which hands the text work to a LabelTextBuilder.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AnnotationLegendItemBuilder : ILegendItemBuilder
    {

        public List<LegendItemBase> _buildLegendItemDataModels(LegendItemsView context, IOverlayViewBase container)
        {
            if (container is IAnnotationViewDefinition)
            {
                IAnnotationViewDefinition annotation = container as IAnnotationViewDefinition;
                return _generateLegendItems(annotation._getAnnotationOverlayDefinition(), annotation, context);
            }

            // Containers that are not annotations yield an empty list, not null.
            return new List<LegendItemBase>();
        }

        public List<LegendItemBase> _generateLegendItems(IAnnotationDefinition overlaydefinition, IAnnotationViewDefinition annotationVisualElement, IItemizedLegend context)
        {
            if (overlaydefinition._getAnnotationOverlayOption().label != null)
            {
                LabelTextBuilder builder = new LabelTextBuilder(annotationVisualElement._getAnnotationOverlayDefinition()
                    ._getAnnotationOverlayOption() as IAnnotationItem);
                return builder._generate(context);
            }
            // Null when the option has no label, so callers must handle null as well as an empty
            // list.
            return null;
        }
    }
}
