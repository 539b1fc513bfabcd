/*
 * Lays out a data label for a symbol point on a radial chart by pushing the text along the point's
 * angle, away from the chart centre or towards it. When bounds are supplied, layout is left to the
 * base class. Otherwise LayoutText measures the text, takes the angle from GetAngle, the centre
 * from GetCenter and a radius from the vertical axis, and resolves an auto text position through
 * ResolveAutoPosition. It then places the text rectangle on the side of the offset point facing
 * away from the centre (outside) or towards it (inside). Only outside labels are clamped into the
 * data-labels rectangle; the connector start and end points are stored last.
 */
using System;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RadialLabelLayout : LabelPositioner<ISymbolPointView>
    {

        public RadialLabelLayout (ISymbolPointView point, ITextHolder text, DataLabelOptions2 options) : base(point, text, options) { }

        /// <summary>
        /// Non-null bounds hand the whole layout to LabelPositioner; only null bounds run the
        /// radial placement below.
        /// </summary>
        protected override void LayoutText (IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            if (bounds != null)
            {
                base.LayoutText(surface, bounds, state);
                return;
            }
            // The group view supplies the data-labels rectangle here and, through GetAngle,
            // GetCenter and the vertical axis, the angle, centre and radius.
            ICartesianGroupView groupView = pointView._getCartesianSeriesView()._getCartesianGroupView();
            bounds = pointView._getRectangle();
            IRectangle labelsRect = groupView._getCartesianPlotView()._getLayoutView()._dataLabelsRectangle();
            // The text is measured in a region maxWidth wide whose height comes from
            // ChartDataLoader.GetDoubleValue; every branch below positions a rectangle of that
            // size.
            ISize size = _measure(surface, new RegionSize(maxWidth, ChartDataLoader.GetDoubleValue(39))).Size;
            double offset = __option.offset;
            IPoint anchor = bounds.center.clone();
            IPoint label = null;
            GrapeCity.DataVisualization.Options.TextPosition position = _position();
            // A point with no angle has no direction to push along, so any non-centre text
            // position is downgraded to centre for it.
            if (position != GrapeCity.DataVisualization.Options.TextPosition.center && !GetAngle().HasValue)
                position = GrapeCity.DataVisualization.Options.TextPosition.center;
            if (position == GrapeCity.DataVisualization.Options.TextPosition.center)
            {
                // Centre text sits on the rectangle centre with no clamping.
                label = anchor.clone();
                _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y - size.height / 2, size.width, size.height), state);
            }
            else
            {
                IPoint center = GetCenter();
                // GetAngle returns null when the axes are not swapped and the point has no display
                // value; such points are laid out as centred above.
                double angle = GetAngle().Value;
                // The radius is used only by ResolveAutoPosition; the inside and outside layouts
                // use the angle and offset alone.
                double radius = GetRadius(groupView._verticalAxisView() as IRadialAxisLayout, angle).Value;
                if (position == GrapeCity.DataVisualization.Options.TextPosition.auto)
                {
                    // Auto is resolved to a concrete value; inside takes the next branch and every
                    // other value takes the outside layout.
                    position = ResolveAutoPosition(position, center, angle, radius, size, offset);
                }
                if (position == GrapeCity.DataVisualization.Options.TextPosition.inside)
                {
                    // Inside moves the reference point to anchor − offset·(cos angle, sin angle).
                    // The text then sits on the side of that point facing the centre: with X
                    // greater than the centre's it ends at label.X, with a smaller X it starts
                    // there, and the same applies on Y. An equal coordinate centres the text on
                    // that axis. Inside labels are not clamped.
                    label = new Point2D(anchor.X - MathHelper.cos(angle) * offset, anchor.Y - MathHelper.sin(angle) * offset);
                    if (label.X > center.X)
                    {
                        if (label.Y > center.Y)
                        {
                            _textView()._layout(surface, new Rectangle(label.X - size.width, label.Y - size.height, size.width, size.height), state);
                        }
                        else if (label.Y < center.Y)
                            _textView()._layout(surface, new Rectangle(label.X - size.width, label.Y, size.width, size.height), state);
                        else
                            _textView()._layout(surface, new Rectangle(label.X - size.width, label.Y - size.height / 2, size.width, size.height), state);
                    }
                    else if (label.X < center.X)
                    {
                        if (label.Y > center.Y)
                            _textView()._layout(surface, new Rectangle(label.X, label.Y - size.height, size.width, size.height), state);
                        else if (label.Y < center.Y)
                            _textView()._layout(surface, new Rectangle(label.X, label.Y, size.width, size.height), state);
                        else
                            _textView()._layout(surface, new Rectangle(label.X, label.Y - size.height / 2, size.width, size.height), state);
                    }
                    else
                    {
                        if (label.Y > center.Y)
                            _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y - size.height, size.width, size.height), state);
                        else if (label.Y < center.Y)
                            _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y, size.width, size.height), state);
                        else
                            _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y - size.height / 2, size.width, size.height), state);
                    }
                }
                else
                {
                    // Outside moves the point to anchor + offset·(cos angle, sin angle) and grows
                    // the text away from the centre, so it starts at label.X when X exceeds the
                    // centre's and ends there when X is smaller. Overflow on the growth side is
                    // clamped against the data-labels rectangle.
                    label = new Point2D(anchor.X + MathHelper.cos(angle) * offset, anchor.Y + MathHelper.sin(angle) * offset);
                    if (label.X > center.X)
                    {
                        // Example: label.X 290, width 40, labelsRect.right 300 gives 330, which
                        // exceeds 300, so label.X becomes 260 and the text ends on the right edge.
                        if (label.X + size.width > labelsRect.right)
                            label.X = labelsRect.right - size.width;
                        if (label.Y > center.Y)
                        {
                            if (label.Y + size.height > labelsRect.bottom)
                                label.Y = labelsRect.bottom - size.height;
                            _textView()._layout(surface, new Rectangle(label.X, label.Y, size.width, size.height), state);
                        }
                        else if (label.Y < center.Y)
                        {
                            if (label.Y - size.height < labelsRect.Top)
                                label.Y = labelsRect.Top + size.height;
                            _textView()._layout(surface, new Rectangle(label.X, label.Y - size.height, size.width, size.height), state);
                        }
                        else
                        {
                            _textView()._layout(surface, new Rectangle(label.X, label.Y - size.height / 2, size.width, size.height), state);
                        }
                    }
                    else if (label.X < center.X)
                    {
                        // Here label.X is the right edge of the text, so the clamp sets it to
                        // labelsRect.Left + width, leaving the left edge on labelsRect.Left.
                        if (label.X - size.width < labelsRect.Left)
                            label.X = labelsRect.Left + size.width;
                        if (label.Y > center.Y)
                        {
                            if (label.Y + size.height > labelsRect.bottom)
                                label.Y = labelsRect.bottom - size.height;
                            _textView()._layout(surface, new Rectangle(label.X - size.width, label.Y, size.width, size.height), state);
                        }
                        else if (label.Y < center.Y)
                        {
                            if (label.Y - size.height < labelsRect.Top)
                                label.Y = labelsRect.Top + size.height;
                            _textView()._layout(surface, new Rectangle(label.X - size.width, label.Y - size.height, size.width, size.height), state);
                        }
                        else
                        {
                            _textView()._layout(surface, new Rectangle(label.X - size.width, label.Y - size.height / 2, size.width, size.height), state);
                        }
                    }
                    else
                    {
                        // In line with the centre horizontally, the text is centred on label.X and
                        // only vertical overflow is clamped.
                        if (label.Y > center.Y)
                        {
                            if (label.Y + size.height > labelsRect.bottom)
                                label.Y = labelsRect.bottom - size.height;
                            _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y, size.width, size.height), state);
                        }
                        else if (label.Y < center.Y)
                        {
                            if (label.Y - size.height < labelsRect.Top)
                                label.Y = labelsRect.Top + size.height;
                            _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y - size.height, size.width, size.height), state);
                        }
                        else
                        {
                            // When the point matches the centre on both axes, the text is centred
                            // on it with no clamp.
                            _textView()._layout(surface, new Rectangle(label.X - size.width / 2, label.Y - size.height / 2, size.width, size.height), state);
                        }
                    }
                }
            }
            // The connector starts at the rectangle centre for an inside line position, otherwise
            // at the anchor, and ends at label: the offset point, or the anchor copy for centre
            // text.
            if (_linePosition() == LinePosition.inside)
                _startPoint = bounds.center;
            else
                _startPoint = anchor;
            _endPoint = label;
        }

        /// <summary>
        /// Returns any non-auto position unchanged. A null offset counts as zero; LayoutText passes
        /// a double, so it always has a value there. The point rectCenter + offset·(cos angle, sin
        /// angle), the same point the outside layout would start from, is passed with the centre,
        /// radius, angle and text size to ComputeLabelPosition, whose result is returned.
        /// </summary>
        private TextPosition ResolveAutoPosition (TextPosition position, IPoint center, double angle, double radius, ISize size, Double? offset)
        {
            if (position != GrapeCity.DataVisualization.Options.TextPosition.auto)
                return position;
            if (!offset.HasValue)
            {
                offset = 0.0d;
            }
            IPoint rectCenter = pointView._getRectangle().center;
            double x = rectCenter.X + MathHelper.cos(angle) * offset.Value, y = rectCenter.Y + MathHelper.sin(angle) * offset.Value;
            return ComputeLabelPosition(x, y, center, radius, angle, size);
        }

        /// <summary>
        /// With swapped axes the angle is the x axis scale value of the point's x index. Otherwise
        /// it is the y axis scale value of the display value, or null when the point has no display
        /// value, which LayoutText treats as having no direction.
        /// </summary>
        private Double? GetAngle()
        {
            ICartesianGroupView groupView = pointView._getCartesianSeriesView()._getCartesianGroupView();
            ISymbolPointView point = pointView;
            if (groupView._getCartesianPlotView()._isSwapedAxes())
                return groupView._xAxisView()._scaleModel._value(point._getXValueIndex());
            IPreviousValue displayValue = point._getDisplayValue();
            if (displayValue != null)
                return groupView._yAxisView()._scaleModel._value(displayValue.value);
            return null;
        }

        /// <summary>
        /// The centre is built from the group view's CenterX and CenterY on each call.
        /// </summary>
        private IPoint GetCenter ()
        {
            ICartesianGroupView groupView = pointView._getCartesianSeriesView()._getCartesianGroupView();
            return new Point2D(groupView.CenterX(), groupView.CenterY());
        }

    }

}
