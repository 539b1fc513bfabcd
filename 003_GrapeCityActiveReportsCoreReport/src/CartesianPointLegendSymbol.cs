/*
 * Legend symbol for cartesian point series drawn as a plain symbol, coloured by the shared
 * cartesian colour builder and given no style builder.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class CartesianPointLegendSymbol : PlainLegendSymbol, ISameColorLegendSymbol
    {
        private IColor sameColor;

        public CartesianPointLegendSymbol() : base(CartesianLegendSymbolColorBuilder._cartesianLegendSymbolColorBuilder(), null)
        {

        }

        /// <summary>
        /// Same lazy caching as the area symbol; a null colour is looked up again on each call.
        /// </summary>
        public IColor _sameColor()
        {
            if (sameColor == null)
            {
                sameColor = LegendTypeChecker._getRelatedPointViewsColor(this);
            }
            return sameColor;
        }

        /// <summary>
        /// Only merges the related series style for non-Series legends; unlike the area and line
        /// symbols it keeps no visibility override, so nothing needs resetting.
        /// </summary>
        protected override void OnSymbolChanged()
        {
            var itemView = _legendItemView();

            if (!LegendTypeChecker._isType(itemView.Data._legend, LegendType.Series))
            {
                var seriesStyle = LegendTypeChecker._getRelativedSeriesViewStyle(this);

                if (seriesStyle != null)
                {
                    StyleOptionMerger._mergeDataPointStyleOption(_getDataPointStyleOption(), seriesStyle);
                }
            }
        }
    }
}
