/*
 * Turns an annotation overlay into a list of legend items. The builder entry point accepts only
 * annotation views and passes their overlay definition on. The annotation type string then picks
 * which generator makes the items, and null is returned whenever no legend entry applies.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal class AnnotationLegendProvider : ILegendItemBuilder {
        public System.Collections.Generic.List<LegendItemBase> _buildLegendItemDataModels(LegendItemsView _ctx, IOverlayViewBase _element) {
            // Any overlay that is not an annotation view yields null rather than an empty list, so
            // callers must handle null.
            if (_element is IAnnotationViewDefinition) {
                IAnnotationViewDefinition rendererWrapper = _element as IAnnotationViewDefinition;
                return _generateLegendItems(rendererWrapper._getAnnotationOverlayDefinition(), rendererWrapper, _ctx);
            }
            return null;
        }

        public System.Collections.Generic.List<LegendItemBase> _generateLegendItems(IAnnotationDefinition _latestOverlayDefinition, IAnnotationViewDefinition _rendererWrapper, IItemizedLegend _ctx) {
            // A null label means no legend entry. The label is tested on the passed definition but
            // read from the wrapper's own definition; these are the same object when reached
            // through _buildLegendItemDataModels.
            if (_latestOverlayDefinition._getAnnotationOverlayOption().label != null) {
                string _latestType = _rendererWrapper.AnnotationType();
                // Text annotations keep their style so the label is drawn formatted, lines get
                // plain text only, and areas and rectangles get a styled symbol. Any other type
                // string falls through to null.
                if (_latestType == "/text") {
                    return new TextFormatGenerator(_rendererWrapper._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().label, _rendererWrapper._annotationStyle())._generate(_ctx);
                } else if (_latestType == "/line") {
                    return new PlainTextGenerator(_rendererWrapper._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().label)._generate(_ctx);
                } else if (_latestType == "/area" || _latestType == "/rect") {
                    return new SymbolShapeBuilder(_rendererWrapper._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().label, _rendererWrapper._annotationStyle())._generate(_ctx);
                }
            }
            return null;
        }
    }
}
