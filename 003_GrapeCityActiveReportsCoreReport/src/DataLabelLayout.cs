/*
 * Lays out the data label of a candlestick point. LayoutText skips points that lack a top or
 * bottom line start and measures the text. _getNewPosition then settles the requested text
 * position against the offset sign and the plot bounds. Finally _layoutPoint computes a start
 * point, an end point and a text centre clamped to the data-labels rectangle, lays the text view
 * out there and stores both points. _isVisible hides the label for the same points that LayoutText
 * skips.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class DataLabelLayout : LabelLayoutBase<ICandlestickPointView>
  {
    #region constructors
    public DataLabelLayout(ICandlestickPointView view, ITextHolder option, DataLabelOptions2 options) :
    base(view, option, options)
    {
    }
    #endregion

    #region private methods
    /// <summary>
    /// With Center, only X is clamped so that the text stays inside plotRect. For example, with
    /// right = 100, width = 20 and X = 95, 95 + 10 &gt; 100, so X becomes 90. The other positions
    /// move the end point away from a line start by the offset and clamp it the same way.
    /// </summary>
    private void _layoutPoint(IRenderSurface renderer, IRenderState state, TextPosition textPosition, Placement placement, double offset, ISize measure, IRectangle plotRect)
    {
      IPoint point, startPoint, endPoint, textPoint;
      ICandlestickPointView view = pointView;
      IRectangle lineRect = view._getRectangle();
      IPoint topLineStart = view._getTopLineStart();
      IPoint bottomLineStart = view._getBottomLineStart();
      IPoint topLineEnd = view._getTopLineEnd();
      IPoint bottomLineEnd = view._getBottomLineEnd();
      // The anchor is the midpoint of the top and bottom line ends, e.g. (10,20) and (10,60) give
      // (10,40).
      point = new Point2D((topLineEnd.X + bottomLineEnd.X) / 2.0, (topLineEnd.Y + bottomLineEnd.Y) / 2.0);
      startPoint = point.clone();
      endPoint = point.clone();
      textPoint = point.clone();
      if (textPosition == TextPosition.Center)
      {
        if (textPoint.X + measure.width / 2.0 > plotRect.right)
        {
          textPoint.X = plotRect.right - measure.width / 2.0;
        }
        else if (textPoint.X - measure.width / 2.0 < plotRect.Left)
        {
          textPoint.X = plotRect.Left + measure.width / 2.0;
        }
      }
      else
      {
        bool outside = textPosition == TextPosition.Outside;
        // Only the magnitude matters here, because _getNewPosition has already used the sign to
        // swap Inside and Outside.
        if (offset < 0) offset = -offset;
        switch (placement)
        {
          case Placement.Auto:
          case Placement.Top:
          case Placement.Bottom:
            // Auto behaves like Top.
            bool flag = placement == Placement.Auto || placement == Placement.Top;
            if (flag)
            {
              startPoint.Y = topLineStart.Y;
              endPoint.Y = topLineStart.Y;
            }
            else
            {
              startPoint.Y = bottomLineStart.Y;
              endPoint.Y = bottomLineStart.Y;
            }
            // Top with Outside, or Bottom with Inside, moves the end point down. Any other pair
            // moves it up. Example of moving up: start Y = 50, offset 10, height 12, plotRect.Top
            // 35 gives 40, but 40 - 12 < 35, so Y becomes 47 and the text centre 41.
            if (flag == outside)
            {
              endPoint.Y += offset;
              if (endPoint.Y + measure.height > plotRect.bottom)
              {
                endPoint.Y = plotRect.bottom - measure.height;
              }
              textPoint.Y = endPoint.Y + measure.height / 2.0;
              break;
            }
            endPoint.Y = endPoint.Y - offset;
            if (endPoint.Y - measure.height < plotRect.Top)
            {
              endPoint.Y = plotRect.Top + measure.height;
            }
            textPoint.Y = endPoint.Y - measure.height / 2.0;
            break;
          case Placement.Left:
          case Placement.Right:
            // For Right, the start sits at the left edge of the point rectangle, half its width
            // left of the anchor; for Left, it sits at the right edge.
            bool toogle = placement == Placement.Right;
            if (toogle)
            {
              startPoint.X = point.X - lineRect.width / 2.0;
              endPoint.X = startPoint.X;
            }
            else
            {
              startPoint.X = point.X + lineRect.width / 2.0;
              endPoint.X = startPoint.X;
            }
            // This mirrors the vertical case: the end point moves right or left by the offset and
            // is clamped against plotRect.
            if (outside == toogle)
            {
              endPoint.X += offset;
              if (endPoint.X + measure.width > plotRect.right)
              {
                endPoint.X = plotRect.right - measure.width;
              }
              textPoint.X = endPoint.X + measure.width / 2.0;
              break;
            }
            endPoint.X = endPoint.X - offset;
            if (endPoint.X - measure.width < plotRect.Left)
            {
              endPoint.X = plotRect.Left + measure.width;
            }
            textPoint.X = endPoint.X - measure.width / 2.0;
            break;
        }
      }
      _startPoint = startPoint;
      // The text rectangle is centred on textPoint and has the measured size.
      _textView()._layout(renderer, new Rectangle(textPoint.X - measure.width / 2.0, textPoint.Y - measure.height / 2.0, measure.width, measure.height), state);
      _endPoint = endPoint;
    }

    /// <summary>
    /// Center is kept. Outside and Inside are swapped when the offset is negative. Auto picks a
    /// side by checking whether the text, placed offset away from the line start, would cross the
    /// plot edge. For example, with Top, a top line start at Y = 30, offset 5, height 12 and
    /// plotRect.Top 20, the check 30 - 5 - 12 = 13 &lt; 20 returns Outside. Any placement not
    /// listed returns Auto.
    /// </summary>
    private TextPosition _getNewPosition(TextPosition textPosition, Placement placement, IRectangle rect, IRectangle plotRect, double offset, ISize measure)
    {
      if (textPosition == TextPosition.Center) return TextPosition.Center;
      if (textPosition == TextPosition.Auto)
      {
        bool negative = offset < 0;
        if (offset < 0) offset = -offset;
        // The vertical checks use the top line start for Bottom as well; the centre of rect is
        // used only for Left and Right.
        IPoint position = pointView._getTopLineStart();
        IPoint center = rect.center;
        switch (placement)
        {
          case Placement.Auto:
          case Placement.Top:
          case Placement.Bottom:
            if (placement != Placement.Bottom)
            {
              if (negative == true)
              {
                if ((position.Y + offset) + measure.height > plotRect.bottom) return TextPosition.Inside;
                return TextPosition.Outside;
              }
              if ((position.Y - offset) - measure.height < plotRect.Top) return TextPosition.Outside;
              return TextPosition.Inside;
            }
            if (negative == true)
            {
              if ((position.Y - offset) - measure.height < plotRect.Top) return TextPosition.Inside;
              return TextPosition.Outside;
            }
            if ((position.Y + offset) + measure.height > plotRect.bottom) return TextPosition.Outside;
            return TextPosition.Inside;
          case Placement.Left:
          case Placement.Right:
            if (placement == Placement.Left)
            {
              if (negative == true)
              {
                if ((center.X + offset) + measure.width > plotRect.right) return TextPosition.Inside;
                return TextPosition.Outside;
              }
              if ((center.X - offset) - measure.width < plotRect.Left) return TextPosition.Outside;
              return TextPosition.Inside;
            }
            if (negative == true)
            {
              if ((center.X - offset) - measure.width < plotRect.Left) return TextPosition.Inside;
              return TextPosition.Outside;
            }
            if ((center.X + offset) + measure.width > plotRect.right) return TextPosition.Outside;
            return TextPosition.Inside;
        }
        return TextPosition.Auto;
      }
      if (textPosition == TextPosition.Outside)
      {
        if (offset < 0)
        {
          return TextPosition.Inside;
        }
        return TextPosition.Outside;
      }
      if (offset < 0)
      {
        return TextPosition.Outside;
      }
      return TextPosition.Inside;
    }

    private bool _hasLines()
    {
      IPoint topLineStart = pointView._getTopLineStart();
      IPoint bottomLineStart = pointView._getBottomLineStart();
      // Both line starts are required; a missing one makes the label invisible and skips its
      // layout.
      return topLineStart != null && bottomLineStart != null;
    }

    #endregion

    #region overrides
    public override bool _isVisible()
    {
      if (!_hasLines())
      {
        return false;
      }
      return base._isVisible();
    }

    protected override void LayoutText(IRenderSurface renderer, IRectangle rect, IRenderState state)
    {
      IRectangle lineRect = default(IRectangle);
      ISize textSizeNew = default(ISize);
      double offset = default(double);
      TextPosition position = default(TextPosition);
      Placement placement = default(Placement);
      TextPosition textPosition = default(TextPosition);
      if (!_hasLines())
      {
        return;
      }
      ICartesianPlotView plotView = pointView._getPlotView() as ICartesianPlotView;
      // Clamping in _layoutPoint uses the layout's data-labels rectangle, while the position
      // decision uses the plot view's rectangle. The incoming rect is replaced by the point's own
      // rectangle.
      lineRect = plotView._getLayoutView()._dataLabelsRectangle();
      rect = pointView._getRectangle();
      placement = __option.placement;
      position = _position();
      // The text is measured with maxWidth as the width limit.
      textSizeNew = _measure(renderer, new RegionSize(maxWidth, ChartDataLoader.GetDoubleValue(39))).Size;
      offset = __option.offset;
      textPosition = _getNewPosition(position, placement, rect, plotView._rectangle(), offset, textSizeNew);
      _layoutPoint(renderer, state, textPosition, placement, offset, textSizeNew, lineRect);
    }
    #endregion
  }
}
