/*
 * Hands out one shared builder, created lazily, which makes a new LegendItemLabelViewBase for each
 * legend item passed in.
 */
using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Core;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendItemLabelViewBuilder : ILegendItemLabelViewBuilder
    {
        private static ILegendItemLabelViewBuilder instance;

        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first calls cannot
        /// create two instances.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ILegendItemLabelViewBuilder _legendItemLabelViewBuilder()
        {
            if (instance == null)
            {
                instance = new LegendItemLabelViewBuilder();
            }
            return instance;
        }

        public ILegendItemLabelView _buildLegendItemLabelView(ILegendItemView item)
        {
            return new LegendItemLabelViewBase(item);
        }
    }
}
