/*
 * Lays out legends docked to one side of the bounds. It first adds up the legend sizes along the
 * docking edge and takes the largest thickness across it. It then cuts a rectangle of that size
 * from a clone of the bounds on the chosen side and stores it. Left and Right stack legends
 * vertically; Top, Bottom and TopRight stack them horizontally.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LegendPositionLayout : LegendViewBase2
  {
    private readonly SjsLegendPosition _position;
    public LegendPositionLayout(ILegendLayerView layerView, List<ILegendView> legendViews, SjsLegendPosition position) : base(layerView, legendViews) => _position = position;
    /// <summary>
    /// Only Left and Right count as vertical, so TopRight stacks its legends horizontally.
    /// </summary>
    protected override bool _isVertical()
    {
      SjsLegendPosition position = _position;
      switch (position)
      {
        case SjsLegendPosition.Left:
        case SjsLegendPosition.Right:
          return true;
        default:
          return false;
      }
    }

    public Orientation _suggestedOrientation() => !_isVertical() ? Orientation.Horizontal : Orientation.Vertical;

    /// <summary>
    /// The loop assumes legendSizes has at least as many entries as legendViews, matched by index.
    /// Margins add to the thickness but not to the length.
    /// </summary>
    protected override void LayoutItems(List<ISize> itemSizes, List<ISize> legendSizes, List<ILegendView> legendViews, IRectangle bounds, double initialLength)
    {
      double maxThickness = 0.0;
      int count = legendViews.Count;
      double length = initialLength;
      // Example, vertical: sizes 60x40 and 50x50, each with 5+5 horizontal margins, and
      // initialLength 0. The length is 90 and the thickness is max(70, 60) = 70.
      for (int index = 0; index < count; ++index)
      {
        ILegendView legendView = legendViews.Get(index);
        ISize size = legendSizes.Get(index);
        Margin margin = legendView._margin();
        if (_isVertical())
        {
          length += size.height;
          maxThickness = MathHelper.larger(size.width + margin.left + margin.right, maxThickness);
        }
        else
        {
          length += size.width;
          maxThickness = MathHelper.larger(size.height + margin.top + margin.bottom, maxThickness);
        }
      }
      // The length is clamped to the bounds. With bounds height 80, the example gives a 70x80
      // legend.
      ISize legendSize;
      if (_isVertical())
        legendSize = new RegionSize(maxThickness, MathHelper.smaller(length, bounds.height));
      else
        legendSize = new RegionSize(MathHelper.smaller(length, bounds.width), maxThickness);
      SjsLegendPosition position = _position;
      // Cloning keeps the bounds unchanged while the rectangle is cut down. In each case one or
      // two edges stay where the bounds put them.
      IRectangle rectangle = bounds.clone();
      switch (position)
      {
        case SjsLegendPosition.Left:
          rectangle.width = legendSize.width;
          break;
        case SjsLegendPosition.Right:
          // With bounds.right 500 and width 70, the legend starts at x = 430.
          rectangle.Left = bounds.right - legendSize.width;
          rectangle.width = legendSize.width;
          break;
        case SjsLegendPosition.Top:
          rectangle.height = legendSize.height;
          break;
        case SjsLegendPosition.Bottom:
          rectangle.height = legendSize.height;
          rectangle.Top = bounds.bottom - legendSize.height;
          break;
        // TopRight keeps the top of the bounds and sets the width and height, so the legend sits
        // in the top-right corner.
        case SjsLegendPosition.TopRight:
          rectangle.Left = bounds.right - legendSize.width;
          rectangle.width = legendSize.width;
          rectangle.height = legendSize.height;
          break;
      }
      _setRectangle(rectangle);
    }

    /// <summary>
    /// Group sizing is a plain copy, so the option has no effect here.
    /// </summary>
    protected override ISize ApplyGroupSize(ISize size, LegendOption3 option) => size.clone();

    /// <summary>
    /// Only hits on this view's z level are tested. The point is shifted by the scroll offsets
    /// before testing, so it matches the scrolled content.
    /// </summary>
    public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate) => _zLevel != zLevel ? null : HitTestOffset(new Point2D(_getScrollX() + point.X, _getScrollY() + point.Y), zLevel, predicate);
  }
}
