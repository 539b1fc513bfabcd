/*
 * Lays out a data label beside the rectangle of a cartesian point view and records the connector
 * line between them. ResolvePlacement maps the configured text position and placement to a side or
 * the centre. ResolveTextPosition settles an auto text position as inside or outside by checking
 * whether an outside label would leave the plot rectangle. LayoutText uses both to size the text,
 * offset it from the chosen edge, clamp it into the data-labels rectangle and set _startPoint and
 * _endPoint. ResolvePlacement and LayoutText are virtual, so derived layouts can replace either
 * while reusing ResolveTextPosition.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// T must be both a cartesian point view and a rectangle view, which provides the _getPlotView,
    /// _isPositive, _reversed and _getRectangle calls used below.
    /// </summary>
    internal abstract class LabelLayoutBase<T>: LegendSeriesItem<T> where T: ICartesianPointView, IRectangleView
    {

        public LabelLayoutBase(T point, ITextHolder text, DataLabelOptions2 options) : base(point, text, options) { }

        /// <summary>
        /// Centre text wins over any placement. Auto placement picks the end the value extends to:
        /// unswapped axes give top for positive values and bottom for negative ones, swapped axes
        /// give right and left, and a reversed axis swaps each pair. Fixed placements map one to
        /// one onto positions.
        /// </summary>
        protected virtual GrapeCity.DataVisualization.Options.Position
            ResolvePlacement(
                GrapeCity.DataVisualization.Options.TextPosition textPosition,
                GrapeCity.DataVisualization.Options.Placement placement)
        {
            if (textPosition == GrapeCity.DataVisualization.Options.TextPosition.center)
                return GrapeCity.DataVisualization.Options.Position.center;
            if (placement == GrapeCity.DataVisualization.Options.Placement.auto)
            {
                bool positive, reversed;
                T point = pointView;
                ICartesianPlotView plotView = point._getPlotView() as ICartesianPlotView;
                point = pointView;
                positive = point._isPositive();
                point = pointView;
                reversed = point._reversed();
                if (plotView._isSwapedAxes())
                {
                    if (positive)
                    {
                        if (reversed)
                            return GrapeCity.DataVisualization.Options.Position.left;
                        return GrapeCity.DataVisualization.Options.Position.right;
                    }
                    if (reversed)
                        return GrapeCity.DataVisualization.Options.Position.right;
                    return GrapeCity.DataVisualization.Options.Position.left;
                }
                if (positive)
                {
                    if (reversed)
                        return GrapeCity.DataVisualization.Options.Position.bottom;
                    return GrapeCity.DataVisualization.Options.Position.top;
                }
                if (reversed)
                    return GrapeCity.DataVisualization.Options.Position.top;
                return GrapeCity.DataVisualization.Options.Position.bottom;
            }
            else
            {
                // Any placement value other than the four sides falls back to the centre position.
                switch (placement)
                {
                    case GrapeCity.DataVisualization.Options.Placement.right:
                        return GrapeCity.DataVisualization.Options.Position.right;
                    case GrapeCity.DataVisualization.Options.Placement.top:
                        return GrapeCity.DataVisualization.Options.Position.top;
                    case GrapeCity.DataVisualization.Options.Placement.left:
                        return GrapeCity.DataVisualization.Options.Position.left;
                    case GrapeCity.DataVisualization.Options.Placement.bottom:
                        return GrapeCity.DataVisualization.Options.Position.bottom;
                    default:
                        return GrapeCity.DataVisualization.Options.Position.center;
                }
            }
        }

        /// <summary>
        /// Decides only for the four sides; centre or any other position always returns outside.
        /// Example for top: rect.Top 30, offset 5, text height 20, plotRect.Top 10 gives 30 − 5 −
        /// 20 = 5, which is above 10, so an outside label would leave the plot and inside is
        /// returned.
        /// </summary>
        protected GrapeCity.DataVisualization.Options.TextPosition ResolveTextPosition(
            GrapeCity.DataVisualization.Options.Position position,
            ISize size,
            IRectangle plotRect,
            double offset)
        {
            // The test uses the point's own rectangle and the plot rectangle, not the data-labels
            // rectangle that LayoutText clamps to.
            IRectangle rect = pointView._getRectangle();
            switch (position)
            {
                case GrapeCity.DataVisualization.Options.Position.top:
                {
                    if (rect.Top - offset - size.height < plotRect.Top)
                        return GrapeCity.DataVisualization.Options.TextPosition.inside;
                    break;
                }
                case GrapeCity.DataVisualization.Options.Position.bottom:
                {
                    // Bottom and right compare the far edge plus offset plus text size with the
                    // plot's far edge; left works like top, using width.
                    if (rect.bottom + offset + size.height > plotRect.bottom)
                        return GrapeCity.DataVisualization.Options.TextPosition.inside;
                    break;
                }
                case GrapeCity.DataVisualization.Options.Position.left:
                {
                    if (rect.Left - offset - size.width < plotRect.Left)
                        return GrapeCity.DataVisualization.Options.TextPosition.inside;
                    break;
                }
                case GrapeCity.DataVisualization.Options.Position.right:
                {
                    if (rect.right + offset + size.width > plotRect.right)
                        return GrapeCity.DataVisualization.Options.TextPosition.inside;
                    break;
                }
            }
            return GrapeCity.DataVisualization.Options.TextPosition.outside;
        }

        /// <summary>
        /// Runs for every placement value here; because ResolvePlacement is virtual, a derived
        /// override still decides the side.
        /// </summary>
        protected override void LayoutText(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            IPlotViewBase plotView = pointView._getPlotView();
            GrapeCity.DataVisualization.Options.TextPosition textPosition = _position();
            GrapeCity.DataVisualization.Options.Placement placement = __option.placement;
            // The side is chosen from the unresolved text position, so auto text still yields a
            // side and only explicit centre text reaches the centre branch.
            GrapeCity.DataVisualization.Options.Position position = ResolvePlacement(textPosition, placement);
            // The incoming bounds are replaced by the point rectangle, so its value does not
            // affect the result.
            bounds = pointView._getRectangle();
            IRectangle labelsRect = plotView._getLayoutView()._dataLabelsRectangle();
            // The text is measured in a region maxWidth wide whose height comes from
            // ChartDataLoader.GetDoubleValue; that width and height are used by every branch.
            ISize size = _measure(surface, new RegionSize(maxWidth, ChartDataLoader.GetDoubleValue(39))).Size;
            double offset = __option.offset;
            // anchor starts at the rectangle centre; each side branch moves only the coordinate on
            // its own axis to the matching edge, so the label stays centred across the bar.
            IPoint anchor = bounds.center.clone();
            IPoint label;
            if (textPosition == GrapeCity.DataVisualization.Options.TextPosition.auto)
            {
                // Auto becomes inside only when the outside label would cross the plot rectangle
                // on the chosen side.
                textPosition = ResolveTextPosition(position, size, plotView._rectangle(), offset);
            }
            if (position == GrapeCity.DataVisualization.Options.Position.top)
            {
                anchor.Y = bounds.Top;
                label = anchor.clone();
                // Every text position other than inside, including outside, takes the outside
                // layout.
                if(textPosition != GrapeCity.DataVisualization.Options.TextPosition.inside)
                {
                    // Outside top: label.Y is the bottom edge of the text, offset above the bar
                    // top; if the text would cross labelsRect.Top, label.Y becomes labelsRect.Top
                    // + height so the text top is flush with the labels area.
                    label.Y -= offset;
                    if (label.Y - size.height < labelsRect.Top)
                        label.Y = labelsRect.Top + size.height;
                    _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y - size.height, size.width, size.height), state);
                }
                else
                {
                    // Inside top: label.Y is the top edge of the text, offset down into the bar;
                    // the clamp keeps the text bottom at or above labelsRect.bottom.
                    label.Y += offset;
                    if (label.Y + size.height > labelsRect.bottom)
                        label.Y = labelsRect.bottom - size.height;
                    _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y, size.width, size.height), state);
                }
            }
            else if (position == GrapeCity.DataVisualization.Options.Position.bottom)
            {
                anchor.Y = bounds.bottom;
                label = anchor.clone();
                if (textPosition != GrapeCity.DataVisualization.Options.TextPosition.inside)
                {
                    // Outside bottom: the text hangs below the bar bottom by offset. Example:
                    // bottom 100, offset 5, height 12, labelsRect.bottom 110 gives 105 + 12 = 117,
                    // which exceeds 110, so label.Y becomes 98 and the text spans 98 to 110.
                    label.Y += offset;
                    if (label.Y + size.height > labelsRect.bottom)
                        label.Y = labelsRect.bottom - size.height;
                    _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y, size.width, size.height), state);
                }
                else
                {
                    // Inside bottom: label.Y is the bottom edge of the text, moved up into the
                    // bar; the clamp keeps the text top within labelsRect.Top.
                    label.Y -= offset;
                    if (label.Y - size.height < labelsRect.Top)
                        label.Y = labelsRect.Top + size.height;
                    _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y - size.height, size.width, size.height), state);
                }
            }
            else if(position == GrapeCity.DataVisualization.Options.Position.right)
            {
                // Right: label.X is the left edge of outside text and the right edge of inside
                // text; vertically the text is centred on the anchor.
                anchor.X = bounds.right;
                label = anchor.clone();
                if(textPosition != GrapeCity.DataVisualization.Options.TextPosition.inside)
                {
                    label.X += offset;
                    if (label.X + size.width > labelsRect.right)
                        label.X = labelsRect.right - size.width;
                    _textView()._layout(surface, new Rectangle(label.X, label.Y - size.height / 2, size.width, size.height), state);
                }
                else
                {
                    label.X -= offset;
                    if (label.X - size.width < labelsRect.Left)
                        label.X = labelsRect.Left + size.width;
                    _textView()._layout(surface, new Rectangle(label.X - size.width, label.Y - size.height / 2, size.width, size.height), state);
                }
            }
            else if(position == GrapeCity.DataVisualization.Options.Position.left)
            {
                // Left mirrors right: outside text ends offset to the left of bounds.Left, inside
                // text starts offset to its right, and each is clamped on the side it grows
                // towards.
                anchor.X = bounds.Left;
                label = anchor.clone();
                if(textPosition != GrapeCity.DataVisualization.Options.TextPosition.inside)
                {
                    label.X -= offset;
                    if (label.X - size.width < labelsRect.Left)
                        label.X = labelsRect.Left + size.width;
                    _textView()._layout(surface, new Rectangle(label.X - size.width, label.Y - size.height / 2, size.width, size.height), state);
                }
                else
                {
                    label.X += offset;
                    if (label.X + size.width > labelsRect.right)
                        label.X = labelsRect.right - size.width;
                    _textView()._layout(surface, new Rectangle(label.X, label.Y - size.height / 2, size.width, size.height), state);
                }
            }
            else
            {
                // Centre labels sit on the rectangle centre and are only pinned horizontally to
                // the labels rectangle; vertical overflow is not corrected.
                label = anchor.clone();
                if (label.X + size.width / 2 > labelsRect.right)
                    _textView()._layout(surface, new Rectangle(labelsRect.right - size.width, label.Y - size.height / 2, size.width, size.height), state);
                else if (label.X - size.width / 2 < labelsRect.Left)
                    _textView()._layout(surface, new Rectangle(labelsRect.Left, label.Y - size.height / 2, size.width, size.height), state);
                else
                    _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y - size.height / 2, size.width, size.height), state);
            }
            // The connector starts at the rectangle centre for an inside line position, otherwise
            // at the edge anchor, and ends at label, the reference point the text rectangle was
            // offset from rather than a corner of it.
            if (_linePosition() == LinePosition.inside)
                _startPoint = bounds.center;
            else
                _startPoint = anchor;
            _endPoint = label;
        }

    }

}
