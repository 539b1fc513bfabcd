/*
 * Lays out a color bar legend and its ticks. TickPair measures how much value a pair of
 * neighbouring ticks spans per unit of label space it needs. ColorBarLayout._init uses the
 * tightest pair to pick the bar length, places each tick by value and computes the total size.
 * When values ascend, this gives every pair at least its needed space. After _translateTo sets the
 * origin, the rect and layout methods derive rectangles and points. Ticks must be measured before
 * _init, and _init must run before those methods.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TickPair
    {
        private readonly LegendTick tick0;

        private readonly LegendTick tick1;

        public TickPair(LegendTick tick0, LegendTick tick1)
        {
            this.tick0 = tick0;
            this.tick1 = tick1;
        }

        /// <summary>
        /// Value difference from the first tick to the second, which is positive when the ticks
        /// ascend.
        /// </summary>
        public double ValueSpan()
        {
            return this.tick1.value - this.tick0.value;
        }

        public double SpaceNeeded()
        {
            // Labels are centred on their ticks, so each needs half its extent along the bar, plus
            // a fixed gap taken from ChartDataLoader.
            return (this.tick1._sumSide() + this.tick0._sumSide()) / 2 + ChartDataLoader.GetDoubleValue(66);
        }

        public double SpaceRatio()
        {
            // Value per unit of needed space, where the smallest ratio marks the most crowded
            // pair; for example, span 10 over space 40 gives 0.25 and span 5 over space 40 gives
            // 0.125, so the second pair governs.
            return this.ValueSpan() / this.SpaceNeeded();
        }
    }

    internal class ColorBarLayout
    {
        public const double TICK_LEN = 5;

        /// <summary>
        /// This is the same ChartDataLoader value that _init adds to the label band.
        /// </summary>
        public static readonly double BAR_TICK_SPACE = ChartDataLoader.GetDoubleValue(36);

        /// <summary>
        /// _init rebuilds this from neighbouring ticks, and it stays empty when there are fewer
        /// than two ticks.
        /// </summary>
        private System.Collections.Generic.List<TickPair> __pairs;

        private readonly System.Collections.Generic.List<LegendTick> __ticks;

        private readonly bool __isVertical;

        private readonly double __barWidth;

        private ISize sizeField;

        public ISize size
        {
            get
            {
                return this.sizeField;
            }
            set
            {
                this.sizeField = value;
            }
        }

        private double __translateX;

        private double __translateY;

        public ColorBarLayout(System.Collections.Generic.List<LegendTick> ticks, double barWidth, bool isVertical)
        {
            this.__pairs = new System.Collections.Generic.List<TickPair>();
            this.__ticks = ticks;
            this.__isVertical = isVertical;
            this.__barWidth = barWidth;
            this.__translateX = default(double);
            this.__translateY = default(double);
        }

        public void _init(IRenderSurface context)
        {
            // With zero or one tick there is no spacing to compute, so the size becomes a square
            // of the bar width and both margins are zero.
            if (this.__ticks.Count < 2)
            {
                this.size = new RegionSize(this.__barWidth, this.__barWidth);
                return;
            }
            this.__pairs = this.__adjancePairs(this.__ticks);
            // Finds the pair with the smallest space ratio; on a tie the earliest pair is kept,
            // because only a strictly smaller ratio replaces it.
            var maxMinSpaceRatio = this.__pairs[0].SpaceRatio();
            var maxMinSpaceRatioIndex = 0;
            for (var i = 1; i < this.__pairs.Count; i += 1)
            {
                if (maxMinSpaceRatio > this.__pairs[i].SpaceRatio())
                {
                    maxMinSpaceRatio = this.__pairs[i].SpaceRatio();
                    maxMinSpaceRatioIndex = i;
                }
            }
            // space holds the first tick's value, which is the start of the range.
            var space = this.__ticks[0].value;
            var range = this.__ticks[this.__ticks.Count - 1].value - space;
            // Scaling the whole range by the crowded pair's space per value puts that pair exactly
            // its needed space apart; for example, ticks 0, 10, 20 with needs 40 and 20 give
            // ratios 0.25 and 0.5, so pair 0 governs and totalDistance = 20*40/10 = 80.
            var totalDistance = range * this.__pairs[maxMinSpaceRatioIndex].SpaceNeeded() / this.__pairs[maxMinSpaceRatioIndex].ValueSpan();
            double maxSide = 0;
            foreach (var tick in this.__ticks)
            {
                // Each tick sits in proportion to its value; in the example, tick 10 lands at
                // 80*10/20 = 40.
                tick.actualDistance = totalDistance * (tick.value - space) / range;
                maxSide = MathHelper.larger(tick._maxSide(), maxSide);
            }
            // The largest label extent across the bar plus the ChartDataLoader gap forms the label
            // band beside the bar.
            maxSide += ChartDataLoader.GetDoubleValue(36);
            // Margins of half the first and half the last label keep the end labels inside the
            // size.
            totalDistance += this.__frontMargin() + this.__backMargin();
            // When __isVertical is set, the ticks run along the width and the bar plus label band
            // stack in height; otherwise the two axes swap.
            if (this.__isVertical)
            {
                this.size = new RegionSize(totalDistance, maxSide + this.__barWidth);
            }
            else
            {
                this.size = new RegionSize(maxSide + this.__barWidth, totalDistance);
            }
        }

        public void _translateTo(double x, double y)
        {
            this.__translateX = x;
            this.__translateY = y;
        }

        public IRectangle _getTickRect()
        {
            var x = this.__translateX;
            var y = this.__translateY;
            if (this.__isVertical)
            {
                // The label band is the full size minus the bar width, offset past the bar on y
                // when vertical and on x otherwise.
                return new Rectangle(x, y + this.__barWidth, this.size.width, this.size.height - this.__barWidth);
            }
            return new Rectangle(x + this.__barWidth, y, this.size.width - this.__barWidth, this.size.height);
        }

        public IRectangle _getBarRect()
        {
            var totalDistance = default(double);
            var x = this.__translateX;
            var y = this.__translateY;
            if (this.__isVertical)
            {
                // The bar starts after the front margin and spans the distance between the
                // margins, which equals totalDistance before _init added the margins.
                x += this.__frontMargin();
                totalDistance = this.size.width - this.__frontMargin() - this.__backMargin();
                return new Rectangle(x, y, totalDistance, this.__barWidth);
            }
            y += this.__frontMargin();
            totalDistance = this.size.height - this.__frontMargin() - this.__backMargin();
            return new Rectangle(x, y, this.__barWidth, totalDistance);
        }

        public void _layoutTicks()
        {
            var barRect = this._getBarRect();
            var tickRect = this._getTickRect();
            if (this.__isVertical)
            {
                foreach (var tick in this.__ticks)
                {
                    // Ticks spread along x from the bar's left edge, each line runs from the bar
                    // bottom plus a ChartDataLoader offset back to the bottom, and the label is
                    // centred past the line's outer end.
                    var dataPointx = barRect.Left + tick.actualDistance;
                    tick.start = new Point2D(dataPointx, barRect.bottom + ChartDataLoader.GetDoubleValue(31));
                    tick.end = new Point2D(dataPointx, barRect.bottom);
                    var dataPointy = barRect.bottom + ChartDataLoader.GetDoubleValue(31) + tick.size.height / 2;
                    tick.labelCenter = new Point2D(dataPointx, dataPointy);
                    tick.labelLeftBottom = new Point2D(dataPointx - tick.size.width / 2, dataPointy + tick.size.height / 2);
                }
            }
            else
            {
                foreach (var tick in this.__ticks)
                {
                    // Ticks run up from the bar's bottom, so larger values sit higher, and the
                    // label centre lies BAR_TICK_SPACE plus half the label width from the band's
                    // left edge.
                    var dataPointSpace = tickRect.Left + BAR_TICK_SPACE + tick.size.width / 2;
                    var dataY = barRect.bottom - tick.actualDistance;
                    tick.start = new Point2D(tickRect.Left + ChartDataLoader.GetDoubleValue(31), dataY);
                    tick.end = new Point2D(tickRect.Left, dataY);
                    tick.labelCenter = new Point2D(dataPointSpace, dataY);
                    tick.labelLeftBottom = new Point2D(dataPointSpace - tick.size.width / 2, dataY + tick.size.height / 2);
                }
            }
        }

        private double __frontMargin()
        {
            if (this.__ticks.Count < 2)
            {
                return 0;
            }
            // Half of the first label's extent along the bar, which matches how TickPair splits
            // label space.
            return this.__ticks[0]._sumSide() / 2;
        }

        private double __backMargin()
        {
            if (this.__ticks.Count < 2)
            {
                return 0;
            }
            return this.__ticks[this.__ticks.Count - 1]._sumSide() / 2;
        }

        private System.Collections.Generic.List<TickPair> __adjancePairs(System.Collections.Generic.List<LegendTick> ticks)
        {
            var pairs = new System.Collections.Generic.List<TickPair>();
            // Pairs each tick with the next, so n ticks give n-1 pairs; _init calls this only with
            // two or more ticks, since ticks[0] is read without a check.
            var prev = ticks[0];
            for (var i = 1; i < ticks.Count; i += 1)
            {
                ArrayExtensions.Push(pairs, new TickPair[] { new TickPair(prev, ticks[i]) });
                prev = ticks[i];
            }
            return pairs;
        }
    }
}
