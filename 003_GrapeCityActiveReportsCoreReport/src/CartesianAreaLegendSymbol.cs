/*
 * Legend symbol for cartesian area series, drawn as a box, whose visibility and data point style
 * can be taken over from a related series style when the legend is not a Series legend; its colour
 * comes from the shared cartesian colour builder.
 */
using GrapeCity.DataVisualization.Options;
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class CartesianAreaLegendSymbol : BoxLegendSymbol, ISameColorLegendSymbol
    {
        private IColor sameColor;
        private System.Nullable<bool> showSymbolOverride;

        /// <summary>
        /// Returns the series-derived override set by OnSymbolChanged when there is one, otherwise
        /// the base class value.
        /// </summary>
        public override bool _showSymbol()
        {
            if (showSymbolOverride == null)
            {
                return base._showSymbol();
            }
            else
            {
                return showSymbolOverride.Value;
            }
        }

        /// <summary>
        /// Caches the related point views colour; a null result is not cached, so it is looked up
        /// again on the next call.
        /// </summary>
        public IColor _sameColor()
        {
            if (sameColor == null)
            {
                sameColor = LegendTypeChecker._getRelatedPointViewsColor(this);
            }
            return sameColor;
        }

        public CartesianAreaLegendSymbol(bool showSymbol) : base(showSymbol, CartesianLegendSymbolColorBuilder._cartesianLegendSymbolColorBuilder(), CartesianAreaLegendSymbolStyleBuilder._cartesianAreaLegendSymbolStyleBuilder()) {

        }


        protected override void OnSymbolChanged()
        {
            var itemView = _legendItemView();
            // Cleared first so an override from an earlier change does not survive when the legend
            // is a Series legend or has no related series style.
            showSymbolOverride = null;

            if (!LegendTypeChecker._isType(itemView.Data._legend, LegendType.Series))
            {
                var seriesStyle = LegendTypeChecker._getRelativedSeriesViewStyle(this);

                if (seriesStyle != null)
                {
                    StyleOptionMerger._mergeDataPointStyleOption(_getDataPointStyleOption(), seriesStyle);

                    // Stays null when the style is not a SeriesStyle, so _showSymbol falls back to
                    // the base value.
                    showSymbolOverride = (seriesStyle as global::SeriesStyle)?.symbols;
                }
            }
        }
    }
}
