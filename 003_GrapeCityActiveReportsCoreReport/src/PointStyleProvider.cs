/*
 * Builds drawing styles for number-text points by extending the base style applier with text-style
 * options. Selected, unselected and normal styles each start from the base result, then have the
 * global config text style applied, followed by the plot's config text style. The normal style
 * also takes the data-label and point text styles, and its font grows with the point's legend
 * size. When the plot view does not show symbols, the point colour is copied into the text fill so
 * the text itself carries the colour.
 */
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.Enterprise.Data.Evaluator;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PointStyleProvider<T0>: StyleApplier2<T0>
    where T0: INumberTextPointView
    {
        public override IStyle2 _buildSelectedPointStyle(IChartPointView a, ISelectionStyleOption b)
        {
            T0 c = CastToSeriesView(a);
            IStyle2 d = base._buildSelectedPointStyle(c, b);
            // The global option is applied before the plot option, so the plot-level selected text
            // style is applied last.
            ChartOptionConverter._applyTextStyleOption(d, c._getPlotView()._getDefinition()._getDvConfigOption().selectedTextStyle);
            ChartOptionConverter._applyTextStyleOption(d, c._getPlotView()._getDefinition()._plotConfigOption.selectedTextStyle);
            return d;
        }

        public override IStyle2 _buildUnselectedPointStyle(IChartPointView a)
        {
            T0 b = CastToSeriesView(a);
            IStyle2 c = base._buildUnselectedPointStyle(b);
            // Same two-step layering as the selected style, using the unselected text style
            // options.
            ChartOptionConverter._applyTextStyleOption(c, b._getPlotView()._getDefinition()._getDvConfigOption().unselectedTextStyle);
            ChartOptionConverter._applyTextStyleOption(c, b._getPlotView()._getDefinition()._plotConfigOption.unselectedTextStyle);
            return c;
        }

        protected override T0 CastToSeriesView(IChartPointView a)
        {
            // Non-number-text points fail with a ChartTypeException carrying a loaded error code.
            if ((a as INumberTextPointView) != null) return (T0)a;
            throw new ChartTypeException((ErrorCode)ChartDataLoader.GetIntValue(6));
        }

        protected override void ApplyPointColor(IStyle2 a, IColor b, T0 c)
        {
            base.ApplyPointColor(a, b, c);
            // Text fill is changed only when the plot view reports that symbols are hidden.
            if (!(c._getPlotView() as ITextGroupView).showSymbol()) 
            {
                if ((b as ChartColor) != null) 
                {
                    a.textFill = (b as ChartColor).color;
                }
                else 
                {
                    if ((b as LinearGradient) != null) 
                    {
                        // A gradient supplies the colour of its first stop; a gradient with no
                        // stops leaves textFill unchanged.
                        if ((b as LinearGradient).colorStops.Count > ChartDataLoader.GetIntValue(0)) 
                        {
                            a.textFill = (ArrayExtensions.Get<IColorStop>((b as LinearGradient).colorStops, ChartDataLoader.GetIntValue(0))).color;
                        }

                        // Returning here skips the radial check, because the colour was already
                        // handled as a linear gradient.
                        return;
                    }

                    if ((b as RadialGradient) != null) 
                    {
                        if ((b as RadialGradient).colorStops.Count > ChartDataLoader.GetIntValue(0)) 
                        {
                            a.textFill = (ArrayExtensions.Get<IColorStop>((b as RadialGradient).colorStops, ChartDataLoader.GetIntValue(0))).color;
                        }
                    }
                }
            }
        }

        protected override void ApplyPointStyleOptions(IStyle2 a, T0 b)
        {
            double? c = default(double?);
            base.ApplyPointStyleOptions(a, b);
            // Text styles are applied from the widest scope to the narrowest: global config, plot
            // config, data-label option, then the point's own text.
            ChartOptionConverter._applyTextStyleOption(a, b._getPlotView()._getDefinition()._getDvConfigOption().textStyle);
            ChartOptionConverter._applyTextStyleOption(a, b._getPlotView()._getDefinition()._plotConfigOption.textStyle);
            ChartOptionConverter._applyTextStyleOption(a, b._getPlotView()._dataPointDataLabelOption().textStyle);
            ChartOptionConverter._applyTextStyleOption(a, b.Text.textStyle);

            c = b._getLegendSize();
            if (c.HasValue) 
            {
                // The font size is rewritten only when the point reports a legend size.
                a.fontSize = ScaleFontSize(a, ((double)(c.Value)));
            }
        }

        private string ScaleFontSize(IStyle2 a, double b)
        {
            // The base size is the style's parsed fontSize, or a loaded default when none is set.
            // For example, "12" with legend size 3 gives 12 plus 3 times the loaded factor,
            // formatted back to a string.
            double c = ChartDataLoader.GetDoubleValue(41);
            if (a.fontSize != null)
            {
                c = DoubleHelper.parseFloat(a.fontSize);
            }
            return ValueFormatter2.toString(c + b * ChartDataLoader.GetDoubleValue(16));
        }
    }
}
