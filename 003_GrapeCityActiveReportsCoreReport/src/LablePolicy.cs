/*
 * These three legend block generators each turn one piece of text into at most one
 * LegendSymbolItem for the given host. They differ in the symbol drawn beside the text: a
 * stroke-and-fill symbol from a given style, a plain annotation symbol, or a stroke-only symbol
 * from an annotation overlay's style. Each one asks the built-in string format builders for a
 * formatter, passing null options and the host definition's plugin collection.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextFormatGenerator : IBlockGenerator
    {
        private readonly string _text;
        private readonly IStyle2 _textStyle;

        public TextFormatGenerator(string text, IStyle2 textStyle)
        {
            _text = text;
            _textStyle = textStyle;
        }

        /// <summary>
        /// Only the stroke width, dash array, stroke and fill of the style reach the symbol, and
        /// the style is read when _generate runs. The text is added even when it is empty.
        /// </summary>
        public List<LegendItemBase> _generate(IItemizedLegend host)
        {
            IStyle2 style = _textStyle;
            var symbol = new AnnotationLegendSymbol2(style.strokeWidth, style.strokeDasharray, style.stroke, style.Fill);
            var stringFormating = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, host._getDefinition()._pluginCollection);
            return
                new List<LegendItemBase>() {
                    new LegendSymbolItem(host, symbol, _text, stringFormating)
                };
        }
    }

    internal class PlainTextGenerator : IBlockGenerator
    {
        private readonly string _text;

        public PlainTextGenerator(string text)
        {
            _text = text;
        }

        /// <summary>
        /// No style is involved here, and the text is added unconditionally.
        /// </summary>
        public List<LegendItemBase> _generate(IItemizedLegend host)
        {
            var symbol = new AnnotationSymbol();
            var stringFormating = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, host._getDefinition()._pluginCollection);
            return
                new List<LegendItemBase>() {
                    new LegendSymbolItem(host, symbol, _text, stringFormating)
                };
        }
    }

    internal class AnnotationLabelGenerator : IBlockGenerator
    {
        private readonly string _label;
        private readonly IStyle2 _annotationStyle;

        /// <summary>
        /// The label and the style reference are captured once, from the definition passed to the
        /// constructor.
        /// </summary>
        public AnnotationLabelGenerator(IAnnotationViewDefinition definition)
        {
            _label = definition._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().label;
            _annotationStyle = definition._annotationStyle();
        }

        /// <summary>
        /// A null or empty label produces an empty list instead of an item, so the legend shows no
        /// entry for an unlabeled annotation.
        /// </summary>
        public List<LegendItemBase> _generate(IItemizedLegend host)
        {
            if (_label != null && _label != "")
            {
                IStyle2 style = _annotationStyle;
                var symbol = new AnnotationLegendSymbol(style.strokeWidth, style.strokeDasharray, style.stroke);
                var stringFormating = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, host._getDefinition()._pluginCollection);
                return
                    new List<LegendItemBase>() {
                        new LegendSymbolItem(host, symbol, _label, stringFormating)
                    };
            }
            return new List<LegendItemBase>();
        }
    }
}
