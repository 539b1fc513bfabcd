/*
 * Turns an annotation item into one legend entry whose symbol is coloured with the colour from the
 * item's text style, or into no entries when the label is null or empty.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LabelTextBuilder : IBlockGenerator
    {
        private readonly string label;
        private readonly string textColor;
        public LabelTextBuilder(IAnnotationItem item)
        {
            label = item.label;
            // A missing text style, a null colour and an empty colour all fall back to an empty
            // string, so textColor is never null.
            if (item.textStyle != null && item.textStyle.color != null && item.textStyle.color != "")
            {
                textColor = item.textStyle.color;
                return;
            }
            textColor = "";
        }

        public List<LegendItemBase> _generate(IItemizedLegend legend)
        {
            OverlayLegendSymbol symbol;
            IFormatter formatter;
            if (label != null && label != "")
            {
                ChartColor color = new ChartColor(textColor);
                symbol = new OverlayLegendSymbol(color);
                // The formatter is built with no format, using the plugin collection of the
                // legend's definition.
                formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, legend._getDefinition()._pluginCollection);
                return new List<LegendItemBase>
                {
                    new LegendSymbolItem(legend, symbol, label, formatter)
                };
            }
            return new List<LegendItemBase>();
        }
    }
}
