/*
 * Builds legend items for annotation overlays. Only overlay views that implement
 * IAnnotationViewDefinition produce items, made by a SymbolShapeBuilder from the annotation
 * option's label and the view's annotation style. Any other view gets an empty list.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AnnotationLegendBuilder : ILegendItemBuilder
    {
        public List<LegendItemBase> _buildLegendItemDataModels(LegendItemsView context, IOverlayViewBase constructView)
        {
            if (constructView is IAnnotationViewDefinition)
            {
                var view = (IAnnotationViewDefinition)constructView;
                return _generateLegendItems(view._getAnnotationOverlayDefinition(), view, context);
            }
            return new List<LegendItemBase>();
        }

        public List<LegendItemBase> _generateLegendItems(IAnnotationDefinition definition, IAnnotationViewDefinition view, IItemizedLegend context)
        {
            // The label is checked on the definition passed in, but the shape is built from the
            // view's own overlay definition. From _buildLegendItemDataModels these are the same
            // object. With no label this returns null rather than an empty list, so callers must
            // handle both.
            if (definition._getAnnotationOverlayOption().label != null)
            {
                return (new SymbolShapeBuilder(view._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().label, view._annotationStyle())).
                    _generate(context);
            }
            return null;
        }
    }
}
