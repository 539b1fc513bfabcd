/*
 * Chooses a legend initializer from the legend's runtime type. Overlay legends that are
 * LegendModel2, ChartContext or LinearColorLegendModel each get a matching builder, seeded with
 * the legend's own _definitions list. Every other legend yields null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DefaultLegendInitializerBuilder : ILegendInitializerBuilderHost, IInterfaceQuery
    {
        public IInterfaceQuery queryInterface(string name)
        {
            // The query is answered with this instance only when the name equals the text
            // TextResources.DecodeText returns; any other name gets null.
            if (name == TextResources.DecodeText("", 63480))
            {
                return this;
            }

            return null;
        }

        public DefaultLegendInitializerBuilder()
        {
        }

        public ILegendInitializer _buildLegendInitializer(ILegend legend)
        {
            // The type checks run in order, so a legend matching more than one type gets the first
            // matching builder.
            if ((object) legend is IOverlayLegend)
            {
                if ((object) legend is LegendModel2)
                {
                    // ArrayExtensions.asArray turns the legend's _definitions into the List that
                    // the builder constructors take.
                    List<DataFieldBinding> rangeDefinitions = ArrayExtensions.asArray<DataFieldBinding>(((object) legend as LegendModel2)._definitions);
                    return new RangeLegendBuilder2((object) legend as LegendModel2, rangeDefinitions);
                }

                if ((object) legend is ChartContext)
                {
                    List<DataFieldBinding> symbolDefinitions = ArrayExtensions.asArray<DataFieldBinding>(((object) legend as ChartContext)._definitions);
                    return new SymbolLegendBuilder((object) legend as ChartContext, symbolDefinitions);
                }

                if ((object) legend is LinearColorLegendModel)
                {
                    List<DataFieldBinding> colorDefinitions = ArrayExtensions.asArray<DataFieldBinding>(((object) legend as LinearColorLegendModel)._definitions);
                    return new LinearColorLegendBuilder((object) legend as LinearColorLegendModel, colorDefinitions);
                }
            }

            // Non-overlay legends and overlay legends of any other type end here, so callers must
            // handle a null initializer.
            return null;
        }
    }
}
