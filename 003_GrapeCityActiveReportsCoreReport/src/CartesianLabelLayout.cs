/*
 * Places a data label for a symbol point on a cartesian chart, choosing the side of the point
 * rectangle from the sign of the value, the reversed flag and whether the axes are swapped.
 * ResolvePlacement turns the text position and placement into a side or the centre. LayoutText
 * handles only auto placement itself: it measures the text, resolves an auto text position through
 * the inherited ResolveTextPosition, lays the text rectangle against the chosen edge, clamps it
 * into the data-labels rectangle and records the connector start and end points. RenderContent
 * redoes the layout before each render and draws only when there is no clip rectangle or the label
 * is visible.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CartesianLabelLayout : LabelLayoutBase<ISymbolPointView>
    {

        public CartesianLabelLayout(ISymbolPointView point, ITextHolder text, DataLabelOptions2 options) : base(point, text, options) { }

        /// <summary>
        /// Centre text always maps to the centre position, whatever the placement. For auto
        /// placement, the label goes on the end the value grows towards. With unswapped axes a
        /// positive, non-reversed point gives top, and each of negative or reversed flips that, so
        /// a negative reversed point gives top again. Swapped axes apply the same rules with right
        /// and left. Any other placement is mapped by the base class.
        /// </summary>
        protected override GrapeCity.DataVisualization.Options.Position
            ResolvePlacement(
                GrapeCity.DataVisualization.Options.TextPosition textPosition,
                GrapeCity.DataVisualization.Options.Placement placement)
        {
            if (textPosition == GrapeCity.DataVisualization.Options.TextPosition.center)
                return GrapeCity.DataVisualization.Options.Position.center;
            if (placement == GrapeCity.DataVisualization.Options.Placement.auto)
            {
                // plotView is needed only for the swapped-axes test; positive and reversed come
                // straight from the point view.
                ICartesianPlotView plotView = pointView._getPlotView() as ICartesianPlotView; bool positive = pointView._isPositive(), reversed = pointView._reversed();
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
            return base.ResolvePlacement(textPosition, placement);
        }

        protected override void LayoutText(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            GrapeCity.DataVisualization.Options.Placement placement = __option.placement;
            // Fixed placements use the base layout.
            if (placement != GrapeCity.DataVisualization.Options.Placement.auto)
            {
                base.LayoutText(surface, bounds, state);
                return;
            }
            // _position() is the configured text position; when it is auto it is resolved below,
            // once the label size is known.
            GrapeCity.DataVisualization.Options.TextPosition textPosition = _position();
            IPlotViewBase plotView = pointView._getPlotView();
            // The side is resolved from the unresolved text position, so an auto text position
            // still picks a side and only an explicit centre text position reaches the final
            // centre branch.
            GrapeCity.DataVisualization.Options.Position position = ResolvePlacement(textPosition, placement);
            // The bounds passed in are replaced by the point's own rectangle, so the incoming
            // value does not affect where the label goes.
            bounds = pointView._getRectangle();
            // Labels are clamped to the layout view's data-labels rectangle; the plot rectangle is
            // used only to choose between inside and outside.
            IRectangle labelsRect = plotView._getLayoutView()._dataLabelsRectangle();
            // The text is measured in a region maxWidth wide whose height comes from
            // ChartDataLoader.GetDoubleValue; the resulting width and height drive every branch
            // below.
            ISize size = _measure(surface, new RegionSize(maxWidth, ChartDataLoader.GetDoubleValue(39))).Size;
            double offset = __option.offset;
            // anchor starts at the rectangle centre; each side branch moves only the coordinate on
            // its own axis to the matching edge, so the label stays centred across the bar.
            IPoint anchor = bounds.center.clone();
            IPoint label;
            if (textPosition == GrapeCity.DataVisualization.Options.TextPosition.auto)
            {
                // Auto becomes inside when an outside label would cross the plot rectangle edge on
                // the chosen side, otherwise outside.
                textPosition = ResolveTextPosition(position, size, plotView._rectangle(), offset);
            }
            if (position == GrapeCity.DataVisualization.Options.Position.top)
            {
                // At the top end, inside anchors at the top edge and moves the label down into
                // the bar by offset. Outside anchors at the top edge and moves the label up.
                if (textPosition == GrapeCity.DataVisualization.Options.TextPosition.inside)
                {
                    // label.Y is the top edge of the text here; the clamp keeps the text bottom at
                    // or above labelsRect.bottom.
                    anchor.Y = bounds.Top;
                    label = anchor.clone();
                    label.Y += offset;
                    if (label.Y + size.height > labelsRect.bottom)
                        label.Y = labelsRect.bottom - size.height;
                    _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y, size.width, size.height), state);
                }
                else
                {
                    // Example: bounds.Top 20, offset 5, height 12, labelsRect.Top 10. label.Y
                    // becomes 15, and 15 − 12 = 3 is above 10, so label.Y moves to 22 and the text
                    // spans 10 to 22, flush with the top of the labels area. label.Y is the bottom
                    // edge of the text here.
                    anchor.Y = bounds.Top;
                    label = anchor.clone();
                    label.Y -= offset;
                    if (label.Y - size.height < labelsRect.Top)
                        label.Y = labelsRect.Top + size.height;
                    _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y - size.height, size.width, size.height), state);
                }
            }
            else if (position == GrapeCity.DataVisualization.Options.Position.bottom)
            {
                // At the bottom end, inside anchors at the bottom edge and moves the label up.
                // Outside anchors at the bottom edge and moves the label down.
                if (textPosition == GrapeCity.DataVisualization.Options.TextPosition.inside)
                {
                    // label.Y is the bottom edge of the text, so the clamp sets it to
                    // labelsRect.Top + height, leaving the text top on labelsRect.Top.
                    anchor.Y = bounds.bottom;
                    label = anchor.clone();
                    label.Y -= offset;
                    if (label.Y - size.height < labelsRect.Top)
                        label.Y = labelsRect.Top + size.height;
                    _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y - size.height, size.width, size.height), state);
                }
                else
                {
                    // label.Y is the top edge of the text here, hanging offset below the bar; the
                    // clamp pulls it up so the text bottom stays within labelsRect.bottom.
                    anchor.Y = bounds.bottom;
                    label = anchor.clone();
                    label.Y += offset;
                    if (label.Y + size.height > labelsRect.bottom)
                        label.Y = labelsRect.bottom - size.height;
                    _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y, size.width, size.height), state);
                }
            }
            else if (position == GrapeCity.DataVisualization.Options.Position.right)
            {
                // Right and left mirror the top and bottom cases horizontally. The inside case
                // anchors at the same edge, and the label grows back into the bar.
                if (textPosition == GrapeCity.DataVisualization.Options.TextPosition.inside)
                {
                    // For the right side, label.X is the right edge of inside text and the left
                    // edge of outside text; vertically the text is centred on the anchor.
                    anchor.X = bounds.right;
                    label = anchor.clone();
                    label.X -= offset;
                    if (label.X - size.width < labelsRect.Left)
                        label.X = labelsRect.Left + size.width;
                    _textView()._layout(surface, new Rectangle(label.X - size.width, label.Y - size.height / 2, size.width, size.height), state);
                }
                else
                {
                    anchor.X = bounds.right;
                    label = anchor.clone();
                    label.X += offset;
                    if (label.X + size.width > labelsRect.right)
                        label.X = labelsRect.right - size.width;
                    _textView()._layout(surface, new Rectangle(label.X, label.Y - size.height / 2, size.width, size.height), state);
                }
            }
            else if (position == GrapeCity.DataVisualization.Options.Position.left)
            {
                if (textPosition == GrapeCity.DataVisualization.Options.TextPosition.inside)
                {
                    // Inside left text starts offset to the right of bounds.Left; outside left
                    // text ends offset to its left.
                    anchor.X = bounds.Left;
                    label = anchor.clone();
                    label.X += offset;
                    if (label.X + size.width > labelsRect.right)
                        label.X = labelsRect.right - size.width;
                    _textView()._layout(surface, new Rectangle(label.X, label.Y - size.height / 2, size.width, size.height), state);
                }
                else
                {
                    anchor.X = bounds.Left;
                    label = anchor.clone();
                    label.X -= offset;
                    if (label.X - size.width < labelsRect.Left)
                        label.X = labelsRect.Left + size.width;
                    _textView()._layout(surface, new Rectangle(label.X - size.width, label.Y - size.height / 2, size.width, size.height), state);
                }
            }
            else
            {
                // Centre labels sit on the rectangle centre. Only horizontal overflow is
                // corrected, by pinning the text to the right or left edge of the labels
                // rectangle; the vertical position is not clamped.
                label = anchor.clone();
                if (label.X + size.width / 2 > labelsRect.right)
                    _textView()._layout(surface, new Rectangle(labelsRect.right - size.width, label.Y - size.height / 2, size.width, size.height), state);
                else if (label.X - size.width / 2 < labelsRect.Left)
                    _textView()._layout(surface, new Rectangle(labelsRect.Left, label.Y - size.height / 2, size.width, size.height), state);
                else
                    _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y - size.height / 2, size.width, size.height), state);
            }
            // The connector runs from the rectangle centre when the line position is inside,
            // otherwise from the edge anchor, to label. label is the reference point before the
            // text rectangle is offset from it, for example the bottom centre of the text for an
            // outside top label.
            if (_linePosition() == LinePosition.inside)
                _startPoint = bounds.center;
            else
                _startPoint = anchor;
            _endPoint = label;
        }

        /// <summary>
        /// Layout is redone on every render, with null bounds and a new ChartElementState, before
        /// anything is drawn. When the render state carries a data-label clip rectangle, the label
        /// is drawn only if _isVisible() reports it visible; without one it is always drawn.
        /// </summary>
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            _layout(surface, null, new ChartElementState());
            if (state._dataLabelClipRectangle == null || _isVisible())
                base.RenderContent(surface, state);
        }

    }

}
