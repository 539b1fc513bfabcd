/*
 * Lays out and draws a block of text for a chart legend. Measuring splits the text into lines and
 * stores them in lines, with help from a TextMeasureCache. Layout then gives each line a location
 * from the bounds, the writing mode and the alignments, and rendering draws every line that has a
 * location. Measuring, layout and rendering each wrap their work in
 * beginTransform/restoreTransform and apply the same stacked styles, so all three see the same
 * font settings.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Runtime.CompilerServices;

    using GrapeCity.DataVisualization.Options;

    using GrapeCity.DataVisualization.Chart;

    using System.Collections.Generic;

    /// <summary>
    /// Each instance keeps its line list and measure cache between calls, so one view should be
    /// measured before it is laid out and laid out before it is rendered.
    /// </summary>
    internal class ChartTextView : StyledChartElement<IView>, ITextView, IRectangleView, IView, IInterfaceQuery, IHoverable, IMeasurable, ILayoutable, IRectangularBounds, IStyleHolder
    {
        private bool hovered;

        private readonly TextOverflow overflow;

        private readonly IStyle2 textStyle;

        private readonly IStyle2 hoverStyle;

        private readonly PaddingOption3 padding;

        private readonly HAlign hAlign;

        private readonly VAlign vAlign;

        /// <summary>
        /// Filled during measuring and given locations during layout; it is replaced with a new
        /// list at the start of every _measure call.
        /// </summary>
        private List<TextLabel2> lines;

        private IMeasureInfo measureInfo;

        /// <summary>
        /// Created on first use by MeasureWithCache and kept for the life of the view, so repeated
        /// measure passes with the same text and font can reuse earlier results.
        /// </summary>
        private TextMeasureCache measureCache;

        /// <summary>
        /// When set, this overrides hAlign for placing each line inside the block, but not for
        /// positioning the block itself.
        /// </summary>
        private readonly HAlign? hAlignOverride;

        /// <summary>
        /// Passed unchanged to every multi-line measurement.
        /// </summary>
        private readonly List<string> textParts;

        private string text;

        private IStyle2 externalStyle;

        /// <summary>
        /// Only stores its arguments. Nothing is measured until _measure is called, and padding,
        /// styles, the override and textParts may all stay null.
        /// </summary>
        public ChartTextView(IView owner, string text, TextOverflow overflow = TextOverflow.Clip, PaddingOption3 padding = null, HAlign hAlign = HAlign.Center, VAlign vAlign = VAlign.Middle, IStyle2 style = null, IStyle2 hoverStyle = null, HAlign? hAlignOverride = null, List<string> textParts = null) : base(owner)
        {
            lines = new List<TextLabel2>();
            measureInfo = null;
            measureCache = null;
            Text = text;
            _externalStyle = null;
            this.overflow = overflow;
            textStyle = style;
            this.hoverStyle = hoverStyle;
            this.padding = padding;
            this.hAlign = hAlign;
            this.vAlign = vAlign;
            this.hAlignOverride = hAlignOverride;
            this.textParts = textParts;
        }

        public string Text
        {
            get
            {
                return text;
            }

            private set
            {
                text = value;
            }
        }

        public IStyle2 _externalStyle
        {
            get
            {
                return externalStyle;
            }

            set
            {
                externalStyle = value;
            }
        }

        public IMeasureInfo _getMeasureInfo()
        {
            return measureInfo;
        }

        public bool _isHover()
        {
            return hovered;
        }

        /// <summary>
        /// Only the flag changes. The hover style takes effect the next time ApplyStyles runs.
        /// </summary>
        public void _updateHover(bool value)
        {
            if ((hovered != value))
            {
                hovered = value;
                return;
            }

            return;
        }

        /// <summary>
        /// Measures the text, then clamps the result so it never exceeds the available size.
        /// </summary>
        public override IMeasureInfo _measure(IRenderSurface surface, ISize available)
        {
            // MeasureContent only appends to lines, so this reset is what stops each measure pass
            // from stacking lines left over from an earlier pass.
            lines = new List<TextLabel2>();
            // Null or empty text skips real measuring and gets a fixed empty size, so lines stays
            // empty.
            if (Text == null || Text.Length == 0)
            {
                measureInfo = new MeasureResult(new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0)));
            }
            else
            {
                measureInfo = base._measure(surface, available);
            }

            // The size is cloned so that clamping it does not change the stored measureInfo.
            // _getMeasureInfo still reports the unclamped size.
            ISize size = measureInfo.Size.clone();
            if (available != null)
            {
                // The available width is floored at the same base value used for empty text, so a
                // negative available width cannot produce a negative size. The height below is
                // handled the same way.
                double maxWidth = available.width >= ChartDataLoader.GetDoubleValue(0) ? available.width : ChartDataLoader.GetDoubleValue(0);
                if ((size.width > maxWidth))
                {
                    size.width = maxWidth;
                }

                double maxHeight = available.height >= ChartDataLoader.GetDoubleValue(0) ? available.height : ChartDataLoader.GetDoubleValue(0);
                if ((size.height > maxHeight))
                {
                    size.height = maxHeight;
                }
            }

            return new MeasureResult(size);
        }

        protected override PaddingOption3 GetPadding()
        {
            if (padding != null)
            {
                return padding;
            }

            return null;
        }

        protected TextOverflow GetOverflow()
        {
            return overflow;
        }

        /// <summary>
        /// Falls back to the mode built from ChartDataLoader.GetIntValue(0) when there is no text
        /// style or it sets no writing mode.
        /// </summary>
        protected TextWritingMode GetWritingMode()
        {
            if (textStyle != null && textStyle.textWritingMode.HasValue)
            {
                return EnumHelpers._toNonNullEnum<TextWritingMode>(textStyle.textWritingMode, (TextWritingMode)ChartDataLoader.GetIntValue(0));
            }

            return (TextWritingMode)ChartDataLoader.GetIntValue(0);
        }

        protected HAlign GetHAlign()
        {
            return hAlign;
        }

        protected VAlign GetVAlign()
        {
            return vAlign;
        }

        protected HAlign? GetHAlignOverride()
        {
            return hAlignOverride;
        }

        protected override string GetGroupName()
        {
            return TextResources.DecodeText("", 57894);
        }

        /// <summary>
        /// Styles are applied inside a transform that is restored at the end, so the font used for
        /// measuring does not leak onto the surface.
        /// </summary>
        protected override IMeasureInfo MeasureContent(IRenderSurface surface, ISize available)
        {
            surface.beginTransform();
            ApplyStyles(surface);
            // With no size constraint, a fixed fallback extent from ChartDataLoader is used as the
            // wrap limit.
            if (available == null)
            {
                available = new RegionSize(ChartDataLoader.GetDoubleValue(39), ChartDataLoader.GetDoubleValue(39));
            }

            // In the writing mode whose value equals ChartDataLoader.GetIntValue(1), the available
            // height is used as the wrap limit instead of the width.
            ITextMetricsResult metrics = MeasureWithCache(surface, Text, (int)GetWritingMode() == ChartDataLoader.GetIntValue(1) ? available.height : available.width, GetOverflow());
            ISize size = metrics.Size;
            // Each measured line becomes a TextLabel2 holding only text and size. Locations are
            // assigned later, in LayoutChildren.
            foreach (ITextMetricsLine line in metrics.lineMetricsResults)
            {
                ArrayExtensions.Push<TextLabel2>(lines, new TextLabel2[] { new TextLabel2(line.Text, line.Size) });
            }

            surface.restoreTransform();
            return new MeasureResult(size);
        }

        protected ITextMetricsResult MeasureWithCache(IRenderSurface surface, string value, double maxWidth, TextOverflow textOverflow)
        {
            if (measureCache == null)
            {
                measureCache = new TextMeasureCache();
            }

            return measureCache.measureMultiLineString(surface, value, maxWidth, textOverflow, textParts);
        }

        /// <summary>
        /// Computes the size of the whole line block, picks a starting point from the bounds and
        /// alignment, then steps through the lines to give each one a location.
        /// </summary>
        protected override void LayoutChildren(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            surface.beginTransform();
            ISize total = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
            ApplyStyles(surface);
            // In the default writing mode lines stack downward, so heights add up and the width is
            // the widest line. For example, lines of 10x40 and 12x30 give a total 22 high and 40
            // wide. In the other mode widths add up and the height is the tallest line.
            foreach (TextLabel2 line in lines)
            {
                if (GetWritingMode() == default(TextWritingMode))
                {
                    total.height += line.size.height;
                    total.width = MathHelper.larger(total.width, line.size.width);
                }
                else
                {
                    total.height = MathHelper.larger(total.height, line.size.height);
                    total.width += line.size.width;
                }
            }

            // The starting point is derived from the bounds centre and size, using the same
            // ChartDataLoader divisor that the alignment steps below use for centring.
            IPoint origin = new Point2D(bounds.center.X - bounds.Size.width / ChartDataLoader.GetDoubleValue(16), bounds.center.Y - bounds.Size.height / ChartDataLoader.GetDoubleValue(16));
            if (GetWritingMode() == default(TextWritingMode))
            {
                VAlign vertical = GetVAlign();
                // The default VAlign leaves origin.Y unchanged. The value equal to GetIntValue(3)
                // moves the block down by the whole unused height. Any other value moves it by the
                // unused height divided by the centring divisor.
                if (vertical != default(VAlign))
                {
                    if ((int)vertical == ChartDataLoader.GetIntValue(3))
                    {
                        origin.Y += bounds.Size.height - total.height;
                    }
                    else
                    {
                        origin.Y += (bounds.Size.height - total.height) / ChartDataLoader.GetDoubleValue(16);
                    }
                }
            }
            else
            {
                // In the non-default mode the lines are placed right to left, because each line
                // subtracts its width from origin.X. These shifts therefore move the right-hand
                // starting edge.
                HAlign horizontal = GetHAlign();
                if (horizontal == default(HAlign))
                {
                    origin.X += total.width;
                }
                else if ((int)horizontal == ChartDataLoader.GetIntValue(3))
                {
                    origin.X += bounds.Size.width;
                }
                else
                {
                    origin.X += (bounds.Size.width + total.width) / ChartDataLoader.GetDoubleValue(16);
                }
            }

            HAlign? alignOverride = GetHAlignOverride();
            HAlign lineAlign = alignOverride.HasValue ? alignOverride.Value : GetHAlign();
            foreach (TextLabel2 line in lines)
            {
                if (GetWritingMode() == default(TextWritingMode))
                {
                    // origin.Y is advanced before the location is set, so each line's Y is the
                    // lower edge of that line within the stack. That is the point passed to
                    // drawSingleLineString.
                    origin.Y += line.size.height;
                    // If lineAlign matches none of these three cases, the line's location is not
                    // assigned here.
                    if (lineAlign == default(HAlign))
                    {
                        line.location = new Point2D(origin.X, origin.Y);
                    }
                    else if ((int)lineAlign == ChartDataLoader.GetIntValue(1))
                    {
                        line.location = new Point2D(origin.X + (bounds.Size.width - line.size.width) / ChartDataLoader.GetDoubleValue(16), origin.Y);
                    }
                    else if ((int)lineAlign == ChartDataLoader.GetIntValue(3))
                    {
                        line.location = new Point2D(origin.X + bounds.Size.width - line.size.width, origin.Y);
                    }
                }
                else
                {
                    // Stepping left before placing means each line's X is its own left edge, with
                    // the first line rightmost.
                    origin.X -= line.size.width;
                    if (GetVAlign() == default(VAlign))
                    {
                        line.location = new Point2D(origin.X, origin.Y);
                    }
                    else if ((int)GetVAlign() == ChartDataLoader.GetIntValue(1))
                    {
                        line.location = new Point2D(origin.X, origin.Y + (bounds.Size.height - line.size.height) / ChartDataLoader.GetDoubleValue(16));
                    }
                    else if ((int)GetVAlign() == ChartDataLoader.GetIntValue(3))
                    {
                        line.location = new Point2D(origin.X, origin.Y + bounds.Size.height - line.size.height);
                    }
                }
            }

            surface.restoreTransform();
        }

        /// <summary>
        /// Draws over whatever base.RenderContent produces, using the rectangle from layout as the
        /// clip area.
        /// </summary>
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            base.RenderContent(surface, state);
            IRectangle area = LayoutRectangle;
            surface.beginTransform();
            ApplyStyles(surface);
            foreach (TextLabel2 line in lines)
            {
                // Lines with no location, such as ones skipped by an unmatched alignment, are not
                // drawn.
                if (line.location != null)
                {
                    IRegion clip = null;
                    // A clip is built only for the default overflow mode, and only when the line
                    // is wider than the layout area by more than the ChartDataLoader threshold.
                    // Otherwise the line is drawn without a clip.
                    if (GetOverflow() == default(TextOverflow) && (line.size.width - area.Size.width > ChartDataLoader.GetDoubleValue(70)))
                    {
                        // A negative area width or height is floored at the base value, so the
                        // clip rectangle never has a negative extent.
                        clip = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(new double?(area.Left), new double?(area.Top), new double?(area.width > ChartDataLoader.GetDoubleValue(0) ? area.width : ChartDataLoader.GetDoubleValue(0)), new double?(area.height > ChartDataLoader.GetDoubleValue(0) ? area.height : ChartDataLoader.GetDoubleValue(0)));
                    }

                    surface.drawSingleLineString(line.text, line.location.X, line.location.Y, clip, null);
                }
            }

            surface.restoreTransform();
        }

        /// <summary>
        /// Styles are applied in order: the element style, then the text style, then the external
        /// style, then the hover style while hovered. Each later one is applied on top of the
        /// earlier ones.
        /// </summary>
        private void ApplyStyles(IRenderSurface surface)
        {
            StyleBuilder._applyStyle(surface, _getStyle());
            if (textStyle != null)
            {
                StyleBuilder._applyAllStyle(surface, textStyle);
            }

            if (_externalStyle != null)
            {
                StyleBuilder._applyAllStyle(surface, _externalStyle);
            }

            if (_isHover() && hoverStyle != null)
            {
                StyleBuilder._applyAllStyle(surface, hoverStyle);
            }
        }

        /// <summary>
        /// Built once on first call and then reused: no fill, the default border, and the text
        /// style merged in.
        /// </summary>
        public override IStyle2 _getStyle()
        {
            if (Style == null)
            {
                Style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                StyleBuilder._applyFill(Style, ChartColor.None());
                StyleBuilder._applyStyle(Style, BorderStyles._defaultBorderStyle());
                StyleBuilder._applyStyle(Style, textStyle);
            }

            return Style;
        }
    }
}
