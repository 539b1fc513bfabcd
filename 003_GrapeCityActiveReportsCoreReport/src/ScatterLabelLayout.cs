/*
 * Places a chart data label beside a point's rectangle and records both ends of a leader line from
 * the point to the label. LayoutText turns the text position and placement options into an edge
 * through ResolvePosition and measures the text. When no text position was given,
 * ComputeTextPosition picks one by testing whether the label fits outside that edge within the
 * plot rectangle. The label is then offset from the edge, clamped into the data-labels rectangle
 * and laid out there. ConstrainedLabelPlacer changes only the zero placement: a label that does
 * not fit goes past the opposite edge instead of inward.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class DataLabelPlacer<TView> : TextDataLabelViewBase<TView> where TView : IChartPointView, IRectangleView
    {
        public DataLabelPlacer(TView view, ITextHolder textHolder, DataLabelOptions2 options) : base(view, textHolder, options) { }

        /// <summary>
        /// A text position equal to ChartDataLoader.GetIntValue(3) yields the GetIntValue(21)
        /// position. Otherwise the placement, reduced by GetIntValue(1), selects one of four
        /// positions, and any other placement also yields GetIntValue(21). Both LayoutText methods
        /// center the label when the result matches none of their four edge branches.
        /// </summary>
        protected virtual GrapeCity.DataVisualization.Options.Position ResolvePosition(GrapeCity.DataVisualization.Options.TextPosition textPosition, GrapeCity.DataVisualization.Options.Placement placement)
        {
            if ((int)textPosition == ChartDataLoader.GetIntValue(3)) return (GrapeCity.DataVisualization.Options.Position)ChartDataLoader.GetIntValue(21);
            switch ((int)placement - ChartDataLoader.GetIntValue(1))
            {
                case 1: return (GrapeCity.DataVisualization.Options.Position)ChartDataLoader.GetIntValue(1);
                case 0: return (GrapeCity.DataVisualization.Options.Position)ChartDataLoader.GetIntValue(0);
                case 2: return (GrapeCity.DataVisualization.Options.Position)ChartDataLoader.GetIntValue(3);
                case 3: return (GrapeCity.DataVisualization.Options.Position)ChartDataLoader.GetIntValue(14);
                default: return (GrapeCity.DataVisualization.Options.Position)ChartDataLoader.GetIntValue(21);
            }
        }

        /// <summary>
        /// Chooses the side of the resolved edge by testing whether a label pushed outward by
        /// offset plus its measured size would cross the given area, which is the plot rectangle
        /// rather than the data-labels rectangle. It returns the GetIntValue(14) value when the
        /// label would not fit and GetIntValue(1) when it would; positions that are not one of the
        /// four edges also get GetIntValue(1).
        /// </summary>
        protected GrapeCity.DataVisualization.Options.TextPosition ComputeTextPosition(GrapeCity.DataVisualization.Options.Position position, ISize size, IRectangle area, double offset)
        {
            IRectangle rectangle; TView view = pointView;
            rectangle = view._getRectangle();
            if ((int)position == ChartDataLoader.GetIntValue(1))
            {
                // Example: with the rectangle's Top at 20, offset 5 and label height 18, 20 - 5 -
                // 18 = -3 lies above an area Top of 0, so the GetIntValue(14) value is returned.
                if ((rectangle.Top - offset - size.height) < area.Top) return (GrapeCity.DataVisualization.Options.TextPosition)ChartDataLoader.GetIntValue(14);
                return (GrapeCity.DataVisualization.Options.TextPosition)ChartDataLoader.GetIntValue(1);
            }
            if ((int)position == ChartDataLoader.GetIntValue(14))
            {
                if ((rectangle.bottom + offset + size.height) > area.bottom) return (GrapeCity.DataVisualization.Options.TextPosition)ChartDataLoader.GetIntValue(14);
                return (GrapeCity.DataVisualization.Options.TextPosition)ChartDataLoader.GetIntValue(1);
            }
            // The left edge is recognised by the literal zero position value; LayoutText in both
            // classes uses the same zero test, so they must stay in step.
            if ((int)position == 0)
            {
                if ((rectangle.Left - offset - size.width) < area.Left) return (GrapeCity.DataVisualization.Options.TextPosition)ChartDataLoader.GetIntValue(14);
                return (GrapeCity.DataVisualization.Options.TextPosition)ChartDataLoader.GetIntValue(1);
            }
            if ((int)position != ChartDataLoader.GetIntValue(3)) return (GrapeCity.DataVisualization.Options.TextPosition)ChartDataLoader.GetIntValue(1);
            if ((rectangle.right + offset + size.width) > area.right) return (GrapeCity.DataVisualization.Options.TextPosition)ChartDataLoader.GetIntValue(14);
            return (GrapeCity.DataVisualization.Options.TextPosition)ChartDataLoader.GetIntValue(1);
        }

        /// <summary>
        /// The bounds argument is overwritten with the point view's own rectangle, so the caller's
        /// value never affects placement. The text view gets its rectangle only through _layout,
        /// and _startPoint and _endPoint are written last.
        /// </summary>
        protected override void LayoutText(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            IPlotViewBase plotView; GrapeCity.DataVisualization.Options.TextPosition textPosition; GrapeCity.DataVisualization.Options.Placement placement; GrapeCity.DataVisualization.Options.Position position; IRectangle labelsRect; ISize size; double offset; IPoint anchor; IPoint labelPoint; TView view = pointView;
            plotView = view._getPlotView(); textPosition = _position(); placement = __option.placement; position = ResolvePosition(textPosition, placement);
            view = pointView;
            // The measured size, limited by maxWidth and the GetDoubleValue(39) height, drives
            // every offset and clamp below. labelsRect is the region labels are kept inside.
            bounds = view._getRectangle(); labelsRect = plotView._getLayoutView()._dataLabelsRectangle(); size = _measure(surface, new RegionSize(maxWidth, ChartDataLoader.GetDoubleValue(39))).Size; offset = __option.offset;
            // The anchor is a clone of the rectangle center, so moving one coordinate onto an edge
            // cannot alter the rectangle. A text position equal to zero means none was chosen, so
            // ComputeTextPosition picks one from the space available.
            anchor = bounds.center.clone(); labelPoint = null; if ((int)textPosition == 0) { textPosition = ComputeTextPosition(position, size, plotView._rectangle(), offset); }
            if ((int)position == ChartDataLoader.GetIntValue(1))
            {
                // Top edge: the GetIntValue(14) value moves the label down by offset toward the
                // center, with its top at labelPoint; any other value lifts it above the edge,
                // with its bottom at labelPoint. Horizontally it is shifted left by its width
                // divided by GetDoubleValue(16).
                anchor.Y = bounds.Top;
                // labelPoint is a separate clone so it can move by offset while the anchor stays
                // on the edge for the leader line.
                labelPoint = anchor.clone();
                if ((int)textPosition == ChartDataLoader.GetIntValue(14))
                {
                    labelPoint.Y = labelPoint.Y + offset;
                    if ((labelPoint.Y + size.height) > labelsRect.bottom) labelPoint.Y = labelsRect.bottom - size.height;
                    _textView()._layout(surface, new Rectangle(labelPoint.X - (size.width / ChartDataLoader.GetDoubleValue(16)), labelPoint.Y, size.width, size.height), state);
                }
                else
                {
                    labelPoint.Y = labelPoint.Y - offset;
                    // Clamp example: with Top 12, offset 5, height 10 and labelsRect.Top 0,
                    // labelPoint.Y becomes 7. Because 7 - 10 = -3 is above 0, it is reset to 10,
                    // so the label spans 0 to 10.
                    if ((labelPoint.Y - size.height) < labelsRect.Top) labelPoint.Y = labelsRect.Top + size.height;
                    _textView()._layout(surface, new Rectangle(labelPoint.X - (size.width / ChartDataLoader.GetDoubleValue(16)), labelPoint.Y - size.height, size.width, size.height), state);
                }
            }
            else if ((int)position == ChartDataLoader.GetIntValue(14))
            {
                // Bottom edge mirrors the top case: the GetIntValue(14) value moves the label up
                // toward the center, while other values place it below the edge; each result is
                // clamped to labelsRect.
                anchor.Y = bounds.bottom;
                labelPoint = anchor.clone();
                if ((int)textPosition == ChartDataLoader.GetIntValue(14))
                {
                    labelPoint.Y = labelPoint.Y - offset;
                    if ((labelPoint.Y - size.height) < labelsRect.Top) labelPoint.Y = labelsRect.Top + size.height;
                    _textView()._layout(surface, new Rectangle(labelPoint.X - (size.width / ChartDataLoader.GetDoubleValue(16)), labelPoint.Y - size.height, size.width, size.height), state);
                }
                else
                {
                    labelPoint.Y = labelPoint.Y + offset;
                    if ((labelPoint.Y + size.height) > labelsRect.bottom) labelPoint.Y = labelsRect.bottom - size.height;
                    _textView()._layout(surface, new Rectangle(labelPoint.X - (size.width / ChartDataLoader.GetDoubleValue(16)), labelPoint.Y, size.width, size.height), state);
                }
            }
            else if ((int)position == 0)
            {
                // Left edge: the GetIntValue(14) value puts the label to the right of labelPoint,
                // toward the center, while other values end the label at labelPoint on the left.
                // Vertically it is raised by its height divided by GetDoubleValue(16).
                anchor.X = bounds.Left;
                labelPoint = anchor.clone();
                if ((int)textPosition == ChartDataLoader.GetIntValue(14))
                {
                    labelPoint.X = labelPoint.X + offset;
                    if ((labelPoint.X + size.width) > labelsRect.right) labelPoint.X = labelsRect.right - size.width;
                    _textView()._layout(surface, new Rectangle(labelPoint.X, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                }
                else
                {
                    labelPoint.X = labelPoint.X - offset;
                    if ((labelPoint.X - size.width) < labelsRect.Left) labelPoint.X = labelsRect.Left + size.width;
                    _textView()._layout(surface, new Rectangle(labelPoint.X - size.width, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                }
            }
            else if ((int)position == ChartDataLoader.GetIntValue(3))
            {
                // Right edge mirrors the left case, with the GetIntValue(14) value pulling the
                // label leftward toward the center.
                anchor.X = bounds.right;
                labelPoint = anchor.clone();
                if ((int)textPosition == ChartDataLoader.GetIntValue(14))
                {
                    labelPoint.X = labelPoint.X - offset;
                    if ((labelPoint.X - size.width) < labelsRect.Left) labelPoint.X = labelsRect.Left + size.width;
                    _textView()._layout(surface, new Rectangle(labelPoint.X - size.width, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                }
                else
                {
                    labelPoint.X = labelPoint.X + offset;
                    if ((labelPoint.X + size.width) > labelsRect.right) labelPoint.X = labelsRect.right - size.width;
                    _textView()._layout(surface, new Rectangle(labelPoint.X, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                }
            }
            else
            {
                // For unmatched positions the label stays around the center and is shifted only
                // horizontally, pinned to labelsRect.right or labelsRect.Left when it would cross
                // either side; nothing limits it vertically here.
                labelPoint = anchor.clone();
                if ((labelPoint.X + size.width / ChartDataLoader.GetDoubleValue(16)) > labelsRect.right)
                    _textView()._layout(surface, new Rectangle(labelsRect.right - size.width, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                else if ((labelPoint.X - size.width / ChartDataLoader.GetDoubleValue(16)) < labelsRect.Left)
                    _textView()._layout(surface, new Rectangle(labelsRect.Left, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                else
                    _textView()._layout(surface, new Rectangle(labelPoint.X - size.width / ChartDataLoader.GetDoubleValue(16), labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
            }
            // The leader line starts at the rectangle center when _linePosition equals
            // GetIntValue(1), otherwise at the edge anchor, and it ends at labelPoint. In the
            // centered branch, anchor and labelPoint both remain at the center, so the two ends
            // coincide.
            if ((int)_linePosition() == ChartDataLoader.GetIntValue(1))
                _startPoint = bounds.center;
            else
                _startPoint = anchor;
            _endPoint = labelPoint;
        }
    }

    /// <summary>
    /// Variant for views that also carry markers. For the zero placement it ties the anchor edge to
    /// the text position, so the label always lands outside the rectangle: the GetIntValue(14)
    /// value sends it past the opposite edge rather than inward.
    /// </summary>
    internal abstract class ConstrainedLabelPlacer<TView> : DataLabelPlacer<TView> where TView : IChartPointView, IMarkerView, IRectangleView
    {
        public ConstrainedLabelPlacer(TView view, ITextHolder textHolder, DataLabelOptions2 options) : base(view, textHolder, options) { }

        protected override void LayoutText(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            // Any nonzero placement returns after the base layout, so the code below runs only for
            // the zero placement, which ResolvePosition still converts to a position.
            IPlotViewBase plotView; GrapeCity.DataVisualization.Options.Position position; IRectangle labelsRect; ISize size; double offset; IPoint anchor, labelPoint; TView view; GrapeCity.DataVisualization.Options.Placement placement = __option.placement; if ((int)placement != 0) { base.LayoutText(surface, bounds, state); return; } GrapeCity.DataVisualization.Options.TextPosition textPosition = _position();
            view = pointView;
            plotView = view._getPlotView();
            position = ResolvePosition(textPosition, placement);
            view = pointView;
            bounds = view._getRectangle(); labelsRect = plotView._getLayoutView()._dataLabelsRectangle(); size = _measure(surface, new RegionSize(maxWidth, ChartDataLoader.GetDoubleValue(39))).Size; offset = __option.offset; anchor = bounds.center.clone(); labelPoint = null;
            if ((int)textPosition == 0) { textPosition = ComputeTextPosition(position, size, plotView._rectangle(), offset); }
            // Resolved top: with the GetIntValue(14) value, which ComputeTextPosition returns when
            // there is no room above, the label drops below the bottom edge by offset; otherwise
            // it sits above the top edge. The anchor moves with it, so the leader line starts at
            // the edge actually used.
            if ((int)position == ChartDataLoader.GetIntValue(1))
            {
                if ((int)textPosition == ChartDataLoader.GetIntValue(14))
                {
                    anchor.Y = bounds.bottom;
                    labelPoint = anchor.clone();
                    labelPoint.Y += offset;
                    if ((labelPoint.Y + size.height) > labelsRect.bottom)
                    {
                        labelPoint.Y = labelsRect.bottom - size.height;
                    }
                    _textView()._layout(surface, new Rectangle(labelPoint.X - (size.width / ChartDataLoader.GetDoubleValue(16)), labelPoint.Y, size.width, size.height), state);
                }
                else
                {
                    anchor.Y = bounds.Top;
                    labelPoint = anchor.clone();
                    labelPoint.Y -= offset;
                    if ((labelPoint.Y - size.height) < labelsRect.Top)
                    {
                        labelPoint.Y = labelsRect.Top + size.height;
                    }
                    _textView()._layout(surface, new Rectangle(labelPoint.X - (size.width / ChartDataLoader.GetDoubleValue(16)), labelPoint.Y - size.height, size.width, size.height), state);
                }
            }
            else if ((int)position == ChartDataLoader.GetIntValue(14))
            {
                // Resolved bottom: the GetIntValue(14) value sends the label above the top edge;
                // any other value places it below the bottom edge.
                if ((int)textPosition == ChartDataLoader.GetIntValue(14))
                {
                    anchor.Y = bounds.Top;
                    labelPoint = anchor.clone();
                    labelPoint.Y = labelPoint.Y - offset;
                    if ((labelPoint.Y - size.height) < labelsRect.Top)
                    {
                        labelPoint.Y = labelsRect.Top + size.height;
                    }
                    _textView()._layout(surface, new Rectangle(labelPoint.X - size.width / ChartDataLoader.GetDoubleValue(16), labelPoint.Y - size.height, size.width, size.height), state);
                }
                else
                {
                    anchor.Y = bounds.bottom;
                    labelPoint = anchor.clone();
                    labelPoint.Y = labelPoint.Y + offset;
                    if ((labelPoint.Y + size.height) > labelsRect.bottom)
                    {
                        labelPoint.Y = labelsRect.bottom - size.height;
                    }
                    _textView()._layout(surface, new Rectangle(labelPoint.X - size.width / ChartDataLoader.GetDoubleValue(16), labelPoint.Y, size.width, size.height), state);
                }
            }
            else if ((int)position == 0)
            {
                // Resolved left: the GetIntValue(14) value sends the label to the right of the
                // right edge, otherwise it sits left of the left edge. Each is clamped
                // horizontally to labelsRect and raised by its height divided by
                // GetDoubleValue(16).
                if ((int)textPosition == ChartDataLoader.GetIntValue(14))
                {
                    anchor.X = bounds.right;
                    labelPoint = anchor.clone();
                    labelPoint.X = labelPoint.X + offset;
                    if ((labelPoint.X + size.width) > labelsRect.right)
                    {
                        labelPoint.X = labelsRect.right - size.width;
                    }
                    _textView()._layout(surface, new Rectangle(labelPoint.X, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                }
                else
                {
                    anchor.X = bounds.Left;
                    labelPoint = anchor.clone();
                    labelPoint.X = labelPoint.X - offset;
                    if ((labelPoint.X - size.width) < labelsRect.Left)
                    {
                        labelPoint.X = labelsRect.Left + size.width;
                    }
                    _textView()._layout(surface, new Rectangle(labelPoint.X - size.width, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                }
            }
            else if ((int)position == ChartDataLoader.GetIntValue(3))
            {
                // Resolved right mirrors the left case and falls back to the left side when the
                // label does not fit on the right.
                if ((int)textPosition == ChartDataLoader.GetIntValue(14))
                {
                    anchor.X = bounds.Left;
                    labelPoint = anchor.clone();
                    labelPoint.X = labelPoint.X - offset;
                    if ((labelPoint.X - size.width) < labelsRect.Left)
                    {
                        labelPoint.X = labelsRect.Left + size.width;
                    }
                    _textView()._layout(surface, new Rectangle(labelPoint.X - size.width, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                }
                else
                {
                    anchor.X = bounds.right;
                    labelPoint = anchor.clone();
                    labelPoint.X = labelPoint.X + offset;
                    if ((labelPoint.X + size.width) > labelsRect.right)
                    {
                        labelPoint.X = labelsRect.right - size.width;
                    }
                    _textView()._layout(surface, new Rectangle(labelPoint.X, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                }
            }
            else
            {
                // Unmatched positions center the label on the point and shift it only horizontally
                // to stay inside labelsRect, as in the base class.
                labelPoint = anchor.clone();
                if ((labelPoint.X + size.width / ChartDataLoader.GetDoubleValue(16)) > labelsRect.right)
                    _textView()._layout(surface, new Rectangle(labelsRect.right - size.width, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                else if ((labelPoint.X - size.width / ChartDataLoader.GetDoubleValue(16)) < labelsRect.Left)
                    _textView()._layout(surface, new Rectangle(labelsRect.Left, labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
                else
                    _textView()._layout(surface, new Rectangle(labelPoint.X - size.width / ChartDataLoader.GetDoubleValue(16), labelPoint.Y - size.height / ChartDataLoader.GetDoubleValue(16), size.width, size.height), state);
            }
            // Same leader-line rule as the base class. Because the anchor already sits on the edge
            // actually used, a label flipped to the opposite side draws its line from that side.
            if ((int)_linePosition() == ChartDataLoader.GetIntValue(1))
                _startPoint = bounds.center;
            else
                _startPoint = anchor;
            _endPoint = labelPoint;
        }
    }
}
