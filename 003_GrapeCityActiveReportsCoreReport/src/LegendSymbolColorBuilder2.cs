/*
 * Lazily creates one shared LegendSymbolColorBuilder2 and resolves a legend symbol's color from
 * several candidate sources. Each later non-null source overrides the earlier ones, and a default
 * style color is used when all of them are null.
 */
using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendSymbolColorBuilder2 : ILegendSymbolColorBuilder
    {
        private static ILegendSymbolColorBuilder _legendSymbolColorBuilder_bm;

        /// <summary>
        /// Synchronized makes the null check and the assignment run under one lock, so concurrent
        /// first calls share a single instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        public static ILegendSymbolColorBuilder _legendSymbolColorBuilder()
        {
            if (_legendSymbolColorBuilder_bm == null)
            {
                _legendSymbolColorBuilder_bm = new LegendSymbolColorBuilder2();
            }

            return _legendSymbolColorBuilder_bm;
        }

        /// <summary>
        /// Priority from lowest to highest is related point views' color, then the legend item's
        /// own color, then the legend view's icon color. For example, an item color with a null
        /// icon color returns the item color. An icon color beats both of the others.
        /// </summary>
        public IColor _buildLegendSymbolColor(ILegendSymbol buildParam)
        {
            var legendData = buildParam._legendItemView();
            IColor colorToReturn = null;

            // The related point views' color is considered only when the legend passes the first
            // type check and fails the second.
            if (LegendTypeChecker._isType(legendData.Data._legend, (LegendType)ChartDataLoader.GetIntValue(3)) && !LegendTypeChecker._isType(legendData.Data._legend, (LegendType)ChartDataLoader.GetIntValue(0)))
            {
                var relatedPointViewsColor = LegendTypeChecker._getRelatedPointViewsColor(buildParam);

                if (relatedPointViewsColor != null)
                {
                    colorToReturn = relatedPointViewsColor;
                }
            }

            var lsz = legendData.Data._color();

            if (lsz != null)
            {
                colorToReturn = lsz;
            }

            var styleColor = legendData._getLegendView()._iconColor();

            if (styleColor != null)
            {
                colorToReturn = styleColor;
            }

            if (colorToReturn == null)
            {
                colorToReturn = ChartColor._defaultStyleColor();
            }

            return colorToReturn;
        }
    }
}
