/*
 * Positions legend rectangles inside a fixed bounding rectangle by setting only their Left or Top
 * coordinate. layoutHorizontal aligns each target across the width using its view's hAlign option,
 * and layoutVertical does the same down the height using vAlign. Each method leaves the other axis
 * untouched. Each pass first widens the available extent to at least the largest target plus its
 * margins, so alignment never uses a span smaller than any single item.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class HorizontalLayouter : ILegendLayouter
    {
        private readonly IRectangle _bounds;

        public HorizontalLayouter(IRectangle rect)
        {
            _bounds = rect;
        }

        public void layoutHorizontal(List<LegendBounds> targets)
        {
            var bounds = this._bounds;
            var maxWidth = bounds.width;
            foreach (var t in targets)
            {
                // Example: bounds width 100 and a target 120 wide with margins 5 and 5 give
                // maxWidth 130, so right alignment yields left 130-120-5 = 5 and the item runs
                // past the bounds instead of getting a negative offset.
                maxWidth = MathHelper.max(t.rect.width + t.margin.left + t.margin.right, maxWidth);
            }
            foreach (var t in targets)
            {
                var rect = t.rect;
                var margin = t.margin;
                var align = t.view._option.hAlign;
                double left = 0;
                if (!align.HasValue)
                {
                    left = margin.left;
                }
                else
                {
                    switch (align.GetValueOrDefault())
                    {
                        case HAlign.Center:
                            // Centering subtracts both margins and then halves, without adding the
                            // left margin back: width 100, rect 40 and margins 10 and 10 give left
                            // (100-40-10-10)/2 = 20.
                            left = (maxWidth - rect.width - margin.left - margin.right) / 2;
                            break;
                        case HAlign.Right:
                            left = maxWidth - rect.width - margin.right;
                            break;
                        default:
                            left = margin.left;
                            break;
                    }
                }
                // Offsets are computed relative to the bounds and then shifted by bounds.Left to
                // make them absolute.
                rect.Left = left + bounds.Left;
            }
        }

        public void layoutVertical(List<LegendBounds> targets)
        {
            var bounds = this._bounds;
            var maxHeight = bounds.height;
            foreach (var t in targets)
            {
                maxHeight = MathHelper.max(t.rect.height + t.margin.top + t.margin.bottom, maxHeight);
            }
            foreach (var t in targets)
            {
                var rect = t.rect;
                var margin = t.margin;
                var align = t.view._option.vAlign;
                double top = 0;
                if (!align.HasValue)
                {
                    top = margin.top;
                }
                else
                {
                    switch (align.GetValueOrDefault())
                    {
                        case VAlign.Center:
                            top = (maxHeight - rect.height - margin.top - margin.bottom) / 2;
                            break;
                        case VAlign.Bottom:
                            top = maxHeight - rect.height - margin.bottom;
                            break;
                        default:
                            top = margin.top;
                            break;
                    }
                }
                rect.Top = top + bounds.Top;
            }
        }
    }
}
