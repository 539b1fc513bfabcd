/*
 * Creates one legend entry for a label, drawn as a stroked symbol built from a given style's
 * stroke width, dash pattern, stroke and fill, with a default string formatter tied to the legend
 * definition's plugins.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SymbolShapeBuilder : IBlockGenerator
    {
        private readonly string label;
        private readonly IStyle2 style;
        public SymbolShapeBuilder(string label, IStyle2 style)
        {
            this.label = label;
            this.style = style;
        }

        public List<LegendItemBase> _generate(IItemizedLegend legend)
        {
            StrokedLegendSymbol symbol;
            IFormatter formatter;
            IStyle2 shapeStyle = style;
            // Unlike LabelTextBuilder, this builder produces an entry even when the label is null
            // or empty.
            symbol = new StrokedLegendSymbol(shapeStyle.strokeWidth, shapeStyle.strokeDasharray, shapeStyle.stroke, shapeStyle.Fill);
            formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(null, legend._getDefinition()._pluginCollection);
            return new List<LegendItemBase>
            {
                new LegendSymbolItem(legend, symbol, label, formatter)
            };
        }
    }
}
