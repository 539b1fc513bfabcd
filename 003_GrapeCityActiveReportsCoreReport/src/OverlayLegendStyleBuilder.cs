/*
 * Provides one shared style builder, created on first use, that copies an annotation symbol's
 * stored style into a new style for drawing.
 */
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class OverlayLegendStyleBuilder : ILegendSymbolStyleBuilder2
    {

        private static ILegendSymbolStyleBuilder2 instance;
        /// <summary>
        /// Synchronized so that first calls made at the same time create only one instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ILegendSymbolStyleBuilder2 _overlayLegendSymbolStyleBuilder()
        {
            if (instance == null)
            {
                instance = new OverlayLegendStyleBuilder();
            }
            return instance;
        }

        public IStyle2 _buildLegendSymbolStyle(ILegendSymbol symbol, IRenderState state, bool option)
        {
            IAnnotationStyleHolder holder;
            IStyle2 style;
            // The symbol must implement IAnnotationStyleHolder; the state and option arguments
            // have no effect on the result.
            holder = symbol as IAnnotationStyleHolder;
            style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
            StyleBuilder._applyAllStyle(style, holder._annotationStyle);
            return style;
        }
    }
}
