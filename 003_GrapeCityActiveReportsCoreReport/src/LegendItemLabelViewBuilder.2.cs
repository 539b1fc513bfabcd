/*
 * Hands out one shared label view builder, created on first request. Each call to
 * _buildLegendItemLabelView wraps the given item view in a new LegendItemLabelView.
 */
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
#pragma warning disable CS1591
    internal class LegendItemLabelViewBuilder : ILegendItemLabelViewBuilder
    {
        static ILegendItemLabelViewBuilder _defaultLegendItemLabelViewBuilder;
        /// <summary>
        /// Synchronized on a static method locks on the type, so concurrent first callers cannot
        /// create two builders.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ILegendItemLabelViewBuilder _legendItemLabelViewBuilder()
        {
            if(_defaultLegendItemLabelViewBuilder==null){
                _defaultLegendItemLabelViewBuilder=new LegendItemLabelViewBuilder();
            }
            return _defaultLegendItemLabelViewBuilder;
        }
        public ILegendItemLabelView _buildLegendItemLabelView(ILegendItemView args)
        {
            return new LegendItemLabelView(args);
        }
    }
}
