/*
 * Lays out legend items in one horizontal row inside a given rectangle, split into left, center
 * and right groups by each view's horizontal alignment. Push files each view, with its margin and
 * rectangle, into one of three lists. layout then sets each item's Left: left items run rightwards
 * from the rectangle's left edge, right items are stacked leftwards from the right edge, and
 * center items are centered in the space between. One AlignmentGroupLayout built from all margins
 * supplies the gaps, so its next, clear, back and reset calls keep a fixed order; vertical
 * placement is handed to HorizontalLayouter last.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class LegendItemLayout : ILegendLayoutEngine
    {
        readonly IRectangle _rectangle;
        /// <summary>
        /// Three buckets indexed by GetAlignFactor: left, center, right, all created up front.
        /// </summary>
        readonly List<List<LegendBounds>> _viewTable;

        public LegendItemLayout(IRectangle r)
        {
            _rectangle = r;
            _viewTable = new List<List<LegendBounds>>
            {
                new List<LegendBounds>(),
                new List<LegendBounds>(),
                new List<LegendBounds>(),
            };
        }

        /// <summary>
        /// Maps alignment to an index into the three-slot view table: Left 0, Right 2, anything
        /// else including null 1.
        /// </summary>
        public static double GetAlignFactor(HAlign? hAlign)
        {
            if (hAlign == null) return 1;

            switch (hAlign.Value)
            {
                case HAlign.Left:
                    return 0;
                case HAlign.Right:
                    return 2;
            }

            return 1;
        }

        public void Push(ILegendView view,IRectangle rect)
        {
            var viewOption = view._option;
            // Appends one entry; a view with no alignment, or one other than Left or Right, lands
            // in the center bucket.
            ArrayExtensions.Push(ArrayExtensions.Get(_viewTable, GetAlignFactor(viewOption.hAlign)), new[]
            {
                new LegendBounds
                {
                    margin = view._margin(),
                    rect = rect,
                    view = view
                }
            });
        }

        double calcTotalWidth(List<LegendBounds> list,AlignmentGroupLayout groupLayout)
        {
            // Adds each item's width plus one gap taken from groupLayout, so the middle and right
            // calls both draw from the same groupLayout in turn.
            return ArrayExtensions.reduce<double, LegendBounds>(list, (total, o) => total + o.rect.width + groupLayout.next().Value, 0);
        }

        public void layout()
        {
            var rect = _rectangle;

            var legend = ArrayExtensions.Get(_viewTable, GetAlignFactor(HAlign.Left));
            var middleLegend = ArrayExtensions.Get(_viewTable, GetAlignFactor(HAlign.Center));

            var legendInv = ArrayExtensions.Get(_viewTable, GetAlignFactor(HAlign.Right));
            ArrayExtensions.reverse(legendInv);

            var legendAll = ArrayExtensions.concat(legend, new[] { middleLegend, legendInv });

            var groupLayout = new AlignmentGroupLayout(ArrayExtensions.Map(legendAll, o => o.margin), false);

            double left = groupLayout.next().Value;

            foreach (var o in legend)
            {
                o.rect.Left = rect.Left + left;

                left += o.rect.width + groupLayout.next().Value;
            }

            groupLayout.clear();

            var widthMiddle = calcTotalWidth(middleLegend, groupLayout);
            var widthRight = calcTotalWidth(legendInv, groupLayout);

            double lineWidth = rect.width;

            // If the three groups together are wider than the rectangle, the row is widened to fit
            // them instead of letting right items overlap the others.
            if (left + widthMiddle + widthRight > lineWidth)
            {
                lineWidth = left + widthMiddle + widthRight;
            }

            double right = rect.Left + lineWidth;
            double cellWidth = groupLayout.back().Value;
            double _right = cellWidth;

            for (int k = legendInv.Count - 1; k >= 0; k--)
            {
                var o = legendInv[k];

                // _right is the distance already used from the right edge, so each item sits just
                // left of the previous one.
                o.rect.Left = right - o.rect.width - _right;
                cellWidth = groupLayout.back().Value;
                _right += o.rect.width + cellWidth;
            }

            // Centers the middle group in the space left between the groups, e.g. lineWidth 300,
            // left 60, _right 50, widthMiddle 100, cellWidth 0 gives left 60 + (190 - 100) / 2 =
            // 105.
            left += ((lineWidth - left - _right) - widthMiddle + cellWidth) / 2;

            groupLayout.reset();

            foreach (var o in middleLegend)
            {
                o.rect.Left = rect.Left + left;
                left += o.rect.width + groupLayout.next().Value;
            }

            new HorizontalLayouter(rect).layoutVertical(ArrayExtensions.concat(legend, new[] { middleLegend, legendInv }));
        }
    }
}
