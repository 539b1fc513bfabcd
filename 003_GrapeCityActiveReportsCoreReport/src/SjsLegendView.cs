/*
 * An itemized legend view driven by legend options. It builds its content from LegendLayout2 and
 * LegendSymbolView items, and resolves font size, padding and margin from layered options.
 * _measure must run before _layout: measuring stores _measuredSize, and layout then places a
 * rectangle of that size inside the plot area. Without a prior measure, layout does nothing.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SjsLegendView : ItemizedLegendView
    {
        public SjsLegendView(IPlotView2 plotView, IItemizedLegend legend, ILegendOptions sjsOption) : base(plotView, legend)
        {
            _sjsLegendOption = sjsOption;
        }

        /// <summary>
        /// Stays null until _measure runs. _layout reads it and skips all work while it is null.
        /// </summary>
        ISize _measuredSize;
        private readonly ILegendOptions _sjsLegendOption;

        public ILegendOptions _sjsOption()
        {
            return _sjsLegendOption;
        }

        /// <summary>
        /// The result depends only on a loaded value, not on legend state.
        /// </summary>
        public override bool _scrollable()
        {
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        protected override ILegendContainerView CreateContentView()
        {
            // The content view receives the item views from CreateItemViews, each created through
            // CreateItemView below.
            return new LegendLayout2(this, CreateItemViews());
        }

        protected override ILegendItemView CreateItemView(ILegendItemData data)
        {
            return new LegendSymbolView(this, data);
        }

        protected override double GetTitleSpacing()
        {
            return ChartDataLoader.GetDoubleValue(36);
        }

        public double _itemSpace()
        {
            // Spacing scales with font size. Example: font 12 times factor f gives 12f.
            return _getFontSize() * ChartDataLoader.GetDoubleValue(48);
        }

        public double _getFontSize()
        {
            double? fs = null;
            // Starts from a style with every field null, so only the options applied below can set
            // the font size.
            IStyle2 textStyle = StyleBuilder._buildStyle(fs, null, fs, null, fs, null, null);

            // Applied in order: config-wide legend style, plot-area legend style, then this
            // legend's own style.
            ChartOptionConverter._applyTextStyleOption(textStyle, _getPlotAreaView()._getDefinition()._getDvConfigOption().legend.textStyle);
            ChartOptionConverter._applyTextStyleOption(textStyle, _getPlotAreaView()._getDefinition()._plotAreaOption.legend.textStyle);
            ChartOptionConverter._applyTextStyleOption(textStyle, _option.textStyle);

            if (textStyle.fontSize == null)
            {
                // No layer supplied a font size, so a loaded default is used.
                return ChartDataLoader.GetDoubleValue(87);
            }

            return DoubleHelper.parseFloat(textStyle.fontSize);
        }


        public override Margin _margin()
        {
            // Margins are zero unless the legend must avoid the chart. A null position compares as
            // the enum's default value.
            if (_sjsLegendOption.showLegendWithoutOverlappingChart)
            {
                GrapeCity.DataVisualization.Options.SjsLegendPosition? position = _sjsLegendOption.excelPosition;
                if (position.GetValueOrDefault() == (GrapeCity.DataVisualization.Options.SjsLegendPosition)ChartDataLoader.GetIntValue(1)
                    || position.GetValueOrDefault() == (GrapeCity.DataVisualization.Options.SjsLegendPosition)ChartDataLoader.GetIntValue(14))
                {
                    // For the two matching positions the nonzero values go to the second and
                    // fourth arguments; otherwise they go to the first and third.
                    return MarginBuilder._buildMargin(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetIntValue(6), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetIntValue(6));
                }
                return MarginBuilder._buildMargin(ChartDataLoader.GetIntValue(6), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetIntValue(6), ChartDataLoader.GetDoubleValue(0));
            }
            return MarginBuilder._buildMargin(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
        }

        protected override PaddingOption3 GetPadding()
        {
            PaddingOption3 padding;
            // Padding precedence is this legend's option, then the plot-area legend, then the
            // config-wide legend, and finally a padding built from all nulls.
            if ((padding = _option.padding) != null)
            {
                return padding;
            }
            if ((padding = _getPlotAreaView()._getDefinition()._plotAreaOption.legend.padding) != null)
            {
                return padding;
            }
            if ((padding = _getPlotAreaView()._getDefinition()._getDvConfigOption().legend.padding) != null)
            {
                return padding;
            }
            return PaddingBuilder._buildPadding(null, null, null, null);
        }

        public override IMeasureInfo _measure(IRenderSurface surface, ISize available)
        {
            ISize legendSize;
            // The limit starts square. For orientation 0 its width becomes the plot width;
            // otherwise its height becomes the plot height.
            ISize limit = new RegionSize(ChartDataLoader.GetDoubleValue(6), ChartDataLoader.GetDoubleValue(6));
            if ((int)_contentView()._orientation() == 0)
            {
                limit.width = _getPlotAreaView()._getRectangle().width;
            }
            else
            {
                limit.height = _getPlotAreaView()._getRectangle().height;
            }
            var info = base._measure(surface, limit);
            _measuredSize = info.Size.clone();
            // When both width and height are set explicitly, the legend is measured again at that
            // size and that size is what layout uses. The first measure's info is still returned.
            legendSize = ComputeLegendSize(_getPlotAreaView()._getRectangle().Size);
            if (legendSize != null)
            {
                _measuredSize = base._measure(surface, legendSize).Size;
            }
            return info;
        }

        ISize ComputeLegendSize(ISize plotSize)
        {
            // Both dimensions must be set, or null is returned and the measured size stands.
            if (_option.width != null && _option.height != null)
            {
                ISize size = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                if ((int)_option.width.type == ChartDataLoader.GetIntValue(3))
                {
                    // One size type scales the plot dimension, the other is absolute. Example:
                    // plot width 400 and value 0.25 give 100; an absolute 120 stays 120.
                    size.width = plotSize.width * (double)_option.width.value;
                }
                else
                {
                    size.width = (double)_option.width.value;
                }
                if ((int)_option.height.type == ChartDataLoader.GetIntValue(3))
                {
                    size.height = plotSize.height * (double)_option.height.value;
                }
                else
                {
                    size.height = (double)_option.height.value;
                }
                return size;
            }

            return null;
        }

        public override void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            if (_measuredSize != null)
            {
                IRectangle plotRect = _getPlotAreaView()._getRectangle();
                IRectangle dvRect = _getPlotAreaView().GetDvView()._getRectangle();
                ILayoutOptions options = _legendsOption();
                // The rectangle starts at the bounds' top-left corner with the measured size.
                IRectangle legendRect = new Rectangle(bounds.Left, bounds.Top, _measuredSize.width, _measuredSize.height);
                double? left = options.left;
                if (left.HasValue)
                {
                    double?[] candidates = new double?[ChartDataLoader.GetIntValue(3)];
                    // Example: dv left 0, dv width 800 and left 0.5 give 400; MathHelper.max then
                    // weighs that against the plot left.
                    candidates[ChartDataLoader.GetIntValue(0)] = dvRect.Left + dvRect.width * options.left;
                    candidates[ChartDataLoader.GetIntValue(1)] = plotRect.Left;
                    legendRect.Left = MathHelper.max(candidates);
                }
                if (options.top.HasValue)
                {
                    double?[] candidates = new double?[ChartDataLoader.GetIntValue(3)];
                    candidates[ChartDataLoader.GetIntValue(0)] = dvRect.Top + dvRect.height * options.top;
                    candidates[ChartDataLoader.GetIntValue(1)] = plotRect.Top;
                    legendRect.Top = MathHelper.max(candidates);
                }
                if ((legendRect.right) > plotRect.right)
                {
                    // Shifts back so the legend ends at the plot's right edge. Example: legend
                    // right 530 and plot right 500 move Left by 30.
                    legendRect.Left -= legendRect.right - plotRect.right;
                }
                if ((legendRect.bottom) > plotRect.bottom)
                {
                    legendRect.Top -= legendRect.bottom - plotRect.bottom;
                }
                // Records the final legend size in the shared render state before the base layout
                // runs.
                state._originalLegendSize = new RegionSize(legendRect.width, legendRect.height);
                base._layout(surface, legendRect, state);
            }
        }
    }
}
