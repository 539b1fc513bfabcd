/*
 * Builds styles for legend symbols shown as text, in two forms: the symbol or label paint from
 * _buildLegendSymbolStyle and the label text style from _buildLegendSymbolTextStyle. Both start
 * from an empty style coloured by the symbol's own colour builder, then layer the configured plot
 * style, data point options combined with related point views, selection styles while the plot
 * area has a selection, and finally the filtered-out style. Selected and unselected text styles
 * are assembled on each call from the plot configuration. One lazily created instance is shared.
 */
using GrapeCity.DataVisualization.Options;
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class TextLegendSymbolStyleBuilder : ILegendSymbolStyleBuilder2, ILegendSymbolStyleBuilder
    {
        static private ILegendSymbolStyleBuilder instance;
        [MethodImpl(MethodImplOptions.Synchronized)]
        static public ILegendSymbolStyleBuilder _textLegendSymbolStyleBuilder()
        {
            if (instance == null)
            {
                instance = new TextLegendSymbolStyleBuilder();
            }
            return instance;
        }

        /// <summary>
        /// isSymbol chooses between marker styling from the data point options and text colour
        /// styling from the configured text styles.
        /// </summary>
        public IStyle2 _buildLegendSymbolStyle(ILegendSymbol symbol, IRenderState state, bool isSymbol)
        {
            IStyle2 style = null;
            IColor color = null;

            style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
            // The same colour goes to fill and stroke so either rendering path shows it.
            color = symbol._colorBuilder._buildLegendSymbolColor(symbol);

            if (color != null)
            {
                style.Fill = color;
                style.stroke = color;
            }

            // Reached through the legend definition's plot definition, which also supplies the
            // text style layers below.
            var plotDefinition = symbol._legendItemView()._getLegendView()._getDefinition()._getPlotDefinition();

            ChartOptionConverter._applyStyleOption(style, plotDefinition._getDvConfigOption().style);

            var dataPointStyle = symbol._getDataPointStyleOption();
            var selectedStyle = symbol._getSelectedStyle();
            var unselectedStyle = symbol._getUnselectedStyle();

            // Related point view settings are merged with the symbol's options before any of them
            // are applied.
            StyleOptionMerger._mergeDataPointStyleOption(dataPointStyle, LegendTypeChecker._getRelatedPointViewsStyle(symbol));
            StyleOptionMerger._mergeSelectionStyleOption(selectedStyle, LegendTypeChecker._getRelatedPointViewsSelectedStyle(symbol));
            StyleOptionMerger._mergeSelectionStyleOption(unselectedStyle, LegendTypeChecker._getRelatedPointViewsUnselectedStyle(symbol));

            var selectedTextStyle = GetSelectedTextStyle(symbol);
            var unselectedTextStyle = GetUnselectedTextStyle(symbol);

            // Size legends take only background colours from the data point and selection options
            // and return here, so they never get the filtered-out style.
            if (LegendTypeChecker._isType(symbol._legendItemView().Data._legend, LegendType.Size))
            {
                ChartOptionConverter._applyBackgroundColorOption(style, dataPointStyle);

                if (state.hasSelectionInPlotArea)
                {
                    if (symbol._legendItemView()._isSelected())
                    {
                        ChartOptionConverter._applyBackgroundColorOption(style, selectedStyle);
                    }
                    else if (symbol._legendItemView().relatedModels().Count > 0)
                    {
                        ChartOptionConverter._applyBackgroundColorOption(style, unselectedStyle);
                    }
                }

                return style;
            }

            if (isSymbol)
            {
                ChartOptionConverter._applyDataPointSymbolStyleOption(style, dataPointStyle);
            }
            else
            {
                // Later text styles win: the general config first, then the plot config, then
                // related point views.
                ApplyTextColor(style, plotDefinition._getDvConfigOption().textStyle);
                ApplyTextColor(style, plotDefinition._plotConfigOption.textStyle);
                ApplyTextColor(style, LegendTypeChecker._getRelatedPointViewsTextStyle(symbol));
            }

            if (state.hasSelectionInPlotArea)
            {
                if (symbol._legendItemView()._isSelected())
                {
                    if (isSymbol)
                    {
                        ChartOptionConverter._applyDataPointSymbolStyleOption(style, selectedStyle);
                    }
                    else
                    {
                        // GetSelectedTextStyle returns a new object on every call, so its colour
                        // and opacity can be read directly; a null value leaves the earlier colour
                        // or opacity in place.
                        var selectedColor = selectedTextStyle.color;
                        var selectedOpacity = selectedTextStyle.opacity;

                        if (selectedColor != null)
                        {
                            style.Fill = new ChartColor(selectedColor);
                            style.stroke = new ChartColor(selectedColor);
                        }
                        if (selectedOpacity != null)
                        {
                            style.fillOpacity = selectedOpacity;
                            style.strokeOpacity = selectedOpacity;
                        }
                    }
                }
                else if (symbol._legendItemView().relatedModels().Count > 0)
                {
                    if (isSymbol)
                    {
                        ChartOptionConverter._applyDataPointSymbolStyleOption(style, unselectedStyle);
                    }
                    else
                    {
                        var unselectedColor = unselectedTextStyle.color;
                        var unselectedOpacity = unselectedTextStyle.opacity;

                        if (unselectedColor != null)
                        {
                            style.Fill = new ChartColor(unselectedColor);
                            style.stroke = new ChartColor(unselectedColor);
                        }
                        if (unselectedOpacity != null)
                        {
                            style.fillOpacity = unselectedOpacity;
                            style.strokeOpacity = unselectedOpacity;
                        }
                    }
                }
            }

            var itemView = symbol._legendItemView();
            if (itemView.Data._filtered)
            {
                // Applied last for non-Size legends so it overrides every earlier layer.
                StyleBuilder._applyStyle(style, itemView._filteredOutSymbolStyle);
            }

            return style;
        }

        /// <summary>
        /// Copies a text style's colour to both fill and stroke and its opacity to both opacities;
        /// a null style, colour or opacity leaves the current values unchanged.
        /// </summary>
        private void ApplyTextColor(IStyle2 style, TextStyle textStyle)
        {
            if (textStyle == null)
            {
                return;
            }

            var color = textStyle.color;
            var opacity = textStyle.opacity;

            if (color != null)
            {
                style.Fill = new ChartColor(color);
                style.stroke = new ChartColor(color);
            }
            if (opacity != null)
            {
                style.fillOpacity = opacity;
                style.strokeOpacity = opacity;
            }
        }

        /// <summary>
        /// Produces the label text style; the colour goes to textFill instead of fill and stroke,
        /// and text style options are applied alongside the data point ones.
        /// </summary>
        public IStyle2 _buildLegendSymbolTextStyle(ILegendSymbol symbol, IRenderState state)
        {
            IStyle2 style = null;
            IColor color = null;

            style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
            color = symbol._colorBuilder._buildLegendSymbolColor(symbol);

            // A solid colour is used as is; a gradient gives its first colour stop, so a linear
            // gradient from blue to white gives blue text, and a gradient with no stops leaves
            // textFill unset.
            if (color != null)
            {
                var solidColor = color as ChartColor;
                if (solidColor != null)
                {
                    style.textFill = solidColor.color;
                }
                else
                {
                    var linearGradient = color as LinearGradient;
                    if (linearGradient != null)
                    {
                        if (linearGradient.colorStops.Count > 0)
                        {
                            style.textFill = ArrayExtensions.Get(linearGradient.colorStops, 0).color;
                        }
                    }
                    else
                    {
                        var radialGradient = color as RadialGradient;
                        if (radialGradient != null && radialGradient.colorStops.Count > 0)
                        {
                            style.textFill = ArrayExtensions.Get(radialGradient.colorStops, 0).color;
                        }
                    }
                }
            }

            // Unlike the symbol style, the configured style here is read through the plot area
            // view's definition.
            ChartOptionConverter._applyStyleOption(style, symbol._legendItemView()._getLegendView()._getPlotAreaView()._getDefinition()._getDvConfigOption().style);

            var dataPointStyle = symbol._getDataPointStyleOption();
            var selectedStyle = symbol._getSelectedStyle();
            var unselectedStyle = symbol._getUnselectedStyle();
            var textStyle = symbol._getTextStyle();

            var selectedTextStyle = GetSelectedTextStyle(symbol);
            var unselectedTextStyle = GetUnselectedTextStyle(symbol);
            var relatedTextStyle = LegendTypeChecker._getRelatedPointViewsTextStyle(symbol);

            // Order matters: data point style, then the symbol's text style, then the related
            // point views' text style, each overriding the previous.
            ChartOptionConverter._applyDataPointStyleOption(style, dataPointStyle);
            ChartOptionConverter._applyTextStyleOption(style, textStyle);
            ChartOptionConverter._applyTextStyleOption(style, relatedTextStyle);

            // During a selection the selected or unselected data point and text styles are layered
            // on top, following the same selected, related-models and untouched cases as the
            // symbol style.
            if (state.hasSelectionInPlotArea)
            {
                if (symbol._legendItemView()._isSelected())
                {
                    ChartOptionConverter._applyDataPointStyleOption(style, selectedStyle);
                    ChartOptionConverter._applyTextStyleOption(style, selectedTextStyle);
                }
                else if (symbol._legendItemView().relatedModels().Count > 0)
                {
                    ChartOptionConverter._applyDataPointStyleOption(style, unselectedStyle);
                    ChartOptionConverter._applyTextStyleOption(style, unselectedTextStyle);
                }
            }

            var itemView = symbol._legendItemView();
            if (itemView.Data._filtered)
            {
                StyleBuilder._applyStyle(style, itemView._filteredOutSymbolStyle);
            }

            return style;
        }

        /// <summary>
        /// Builds a fresh text style for selected items by merging the general config and then the
        /// plot config into it; it is never null even when neither sets anything.
        /// </summary>
        private TextStyle GetSelectedTextStyle(ILegendSymbol symbol)
        {
            var plotDefinition = symbol._legendItemView()._getLegendView()._getDefinition()._getPlotDefinition();

            var textStyle = new TextStyleOptions(null, null);

            TextStyleMerger._mergeToInternalTextStyleOption(textStyle, plotDefinition._getDvConfigOption().selectedTextStyle);
            TextStyleMerger._mergeToInternalTextStyleOption(textStyle, plotDefinition._plotConfigOption.selectedTextStyle);

            return textStyle;
        }

        /// <summary>
        /// Same as GetSelectedTextStyle but from the unselected text settings.
        /// </summary>
        private TextStyle GetUnselectedTextStyle(ILegendSymbol symbol)
        {
            var plotDefinition = symbol._legendItemView()._getLegendView()._getDefinition()._getPlotDefinition();

            var textStyle = new TextStyleOptions(null, null);

            TextStyleMerger._mergeToInternalTextStyleOption(textStyle, plotDefinition._getDvConfigOption().unselectedTextStyle);
            TextStyleMerger._mergeToInternalTextStyleOption(textStyle, plotDefinition._plotConfigOption.unselectedTextStyle);

            return textStyle;
        }
    }
}
