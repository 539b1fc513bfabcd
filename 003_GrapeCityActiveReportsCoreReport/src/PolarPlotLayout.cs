/*
 * Finds the largest radius at which a sunburst hierarchy, laid out around the middle of a
 * rectangle, still fits inside it, and then commits that layout. _layout first uses GetArcBounds
 * on a bare arc to get an upper radius limit. FitRadius then searches between zero and that limit.
 * Each try goes through MeasureLayout, which runs SunburstLayout.covert on the whole tree and
 * merges the boxes that CollectArcBounds builds from the visible point views. Because every
 * measurement re-runs covert on the same views, _layout ends with one more covert call at the
 * final center and radius, and that call sets the geometry that remains.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
  internal class PolarPlotLayout : ISunburstPlotLayout {
    /// <summary>
    /// Approximates the box of an annular sector by sampling angles from startAngle to the end
    /// angle at a fixed step and taking the outer and inner point at each angle; the box is the
    /// min/max over those points.
    /// </summary>
    private IRectangle GetArcBounds(IPoint center, double radius, double startAngle, double sweep, double innerRadius) {
      List<IPoint> points = new List<IPoint>();
      // The end angle is rounded with the same _toFixed arguments as each sampled angle, so the
      // loop compares values of equal precision.
      double endAngle = MathHelpers._toFixed(startAngle + sweep, ChartDataLoader.GetDoubleValue(43), ChartDataLoader.GetIntValue(1) != 0);
      List<double> angles = new List<double>();
      double angle = startAngle;
      // When sweep is zero or negative the loop adds nothing, and only the end angle is sampled.
      while (angle < endAngle) {
        double[] stepValues = new double[ChartDataLoader.GetIntValue(1)];
        stepValues[ChartDataLoader.GetIntValue(0)] = MathHelpers._toFixed(angle, ChartDataLoader.GetDoubleValue(43), ChartDataLoader.GetIntValue(1) != 0);
        ArrayExtensions.Push<double>(angles, stepValues);
        angle += MathHelper.PI / ChartDataLoader.GetDoubleValue(20);
      }
      double[] endValues = new double[ChartDataLoader.GetIntValue(1)];
      endValues[ChartDataLoader.GetIntValue(0)] = endAngle;
      // The end angle is appended after the loop because the fixed step rarely lands exactly on
      // it, and without it the closing edge of the arc would be left out of the box.
      ArrayExtensions.Push<double>(angles, endValues);

      // Both radii are sampled so the box also covers the inner edge; with innerRadius 0 every
      // inner point is the center itself, which keeps the center inside the box.
      foreach (double current in angles) {
        double cos = MathHelper.cos(current);
        double sin = MathHelper.sin(current);

        IPoint outer = center.clone();
        outer.X += radius * cos;
        outer.Y += radius * sin;
        IPoint[] outerValues = new IPoint[ChartDataLoader.GetIntValue(1)];
        outerValues[ChartDataLoader.GetIntValue(0)] = outer;
        ArrayExtensions.Push<IPoint>(points, outerValues);

        IPoint inner = center.clone();
        inner.X += innerRadius * cos;
        inner.Y += innerRadius * sin;
        IPoint[] innerValues = new IPoint[ChartDataLoader.GetIntValue(1)];
        innerValues[ChartDataLoader.GetIntValue(0)] = inner;
        ArrayExtensions.Push<IPoint>(points, innerValues);
      }

      double left = ChartDataLoader.GetDoubleValue(2);
      double top = ChartDataLoader.GetDoubleValue(2);
      double right = ChartDataLoader.GetDoubleValue(2);
      double bottom = ChartDataLoader.GetDoubleValue(2);
      // Each edge is tested with isNaN, so a NaN start value is replaced by the first point's
      // coordinate before any smaller or larger comparison.
      foreach (IPoint point in points) {
        left = DoubleHelper.isNaN(left) ? point.X : MathHelper.smaller(point.X, left);
        right = DoubleHelper.isNaN(right) ? point.X : MathHelper.larger(point.X, right);
        top = DoubleHelper.isNaN(top) ? point.Y : MathHelper.smaller(point.Y, top);
        bottom = DoubleHelper.isNaN(bottom) ? point.Y : MathHelper.larger(point.Y, bottom);
      }
      return new Rectangle(left, top, right - left, bottom - top);
    }

    /// <summary>
    /// Walks the tree depth-first and adds one arc box per visible point view, reading each view's
    /// center, radius and angles as they stand after the latest covert pass.
    /// </summary>
    private void CollectArcBounds(IHierarchyPointView parent, List<IRectangle> bounds) {
      if (parent != null) {
        foreach (IHierarchyPointView child in parent._children) {
          IPointView pointView = child as IPointView;
          // A hidden child is skipped together with its whole subtree, because the recursion only
          // happens inside this branch.
          if (pointView._isVisible()) {
            IRectangle arcBounds = GetArcBounds(pointView._getCenter(), pointView._getRadius(), pointView._getStartAngle(), pointView._getSweep(), pointView._getInnerRadius());
            IRectangle[] values = new IRectangle[ChartDataLoader.GetIntValue(1)];
            values[ChartDataLoader.GetIntValue(0)] = arcBounds;
            ArrayExtensions.Push<IRectangle>(bounds, values);
            CollectArcBounds(child, bounds);
          }
        }
      }
    }

    /// <summary>
    /// Lays the tree out at the given radius and returns the union of all visible arc boxes.
    /// Because covert writes into the views, this call has side effects and is not only a
    /// measurement.
    /// </summary>
    private IRectangle MeasureLayout(IRenderSurface surface, IRectangle bounds, IRenderState state, IPoint center, double radius, IHierarchyPointView root, double startAngle, double sweep, double innerRadiusRatio, double? optionalValue) {
      SunburstLayout layout = new SunburstLayout();
      layout.covert(root, center.X, center.Y, startAngle, sweep, innerRadiusRatio * radius, radius, optionalValue, surface);
      List<IRectangle> arcs = new List<IRectangle>();
      IRectangle result = null;
      CollectArcBounds(root, arcs);
      foreach (IRectangle arc in arcs) {
        IRectangle union;
        if (result == null) {
          union = arc.clone();
        } else {
          IRectangle[] pair = new IRectangle[ChartDataLoader.GetIntValue(3)];
          pair[ChartDataLoader.GetIntValue(0)] = result;
          pair[ChartDataLoader.GetIntValue(1)] = arc.clone();
          union = RectangleUtil._unionOfRectangles(pair);
        }
        result = union;
      }
      // When no arc is visible, the available bounds are returned, so the caller always gets a
      // rectangle.
      if (result == null) {
        result = bounds.clone();
      }
      return result;
    }

    /// <summary>
    /// Searches for a radius between minRadius and maxRadius. It returns a list holding the last
    /// tried radius as a boxed double and the last measured box, in that order, which _layout reads
    /// back by index.
    /// </summary>
    private List<object> FitRadius(IRenderSurface surface, IRectangle bounds, IRenderState state, IPoint center, double minRadius, double maxRadius, IHierarchyPointView root, double startAngle, double sweep, double innerRadiusRatio, double? optionalValue) {
      double radius = minRadius;
      IRectangle measured = null;
      double low = minRadius;
      double high = maxRadius;
      // If maxRadius is below minRadius the loop never runs, and the result is minRadius with a
      // null box.
      while (low <= high) {
        radius = (high - low) / ChartDataLoader.GetDoubleValue(16) + low;
        measured = MeasureLayout(surface, bounds, state, center, radius, root, startAngle, sweep, innerRadiusRatio, optionalValue);
        // An overflow in either dimension lowers the upper limit to just below the trial radius.
        if (measured.width > bounds.width || measured.height > bounds.height) {
          high = radius - ChartDataLoader.GetDoubleValue(50);
          continue;
        }
        // Once the box fits but touches the bounds in width or height, the search stops. Only a
        // box strictly smaller in both dimensions lets the lower limit rise.
        if (!(measured.width < bounds.width) || !(measured.height < bounds.height)) {
          break;
        }
        low = radius + ChartDataLoader.GetDoubleValue(50);
      }
      return new List<object>() { radius, measured };
    }

    /// <summary>
    /// Moves the given center in place and returns that same object. For example, with leftOffset 4
    /// and rightOffset -2, horizontal is 2, and since 4 &gt; 2, X is reduced by 2 times the loaded
    /// factor. The vertical axis works the same way.
    /// </summary>
    private IPoint AdjustCenter(IPoint center, double leftOffset, double rightOffset, double topOffset, double bottomOffset) {
      double horizontal = MathHelper.abs(leftOffset + rightOffset);
      if (leftOffset > MathHelper.abs(rightOffset)) {
        center.X -= horizontal * ChartDataLoader.GetDoubleValue(29);
      } else {
        center.X += horizontal * ChartDataLoader.GetDoubleValue(29);
      }
      double vertical = MathHelper.abs(topOffset + bottomOffset);
      if (topOffset > MathHelper.abs(bottomOffset)) {
        center.Y -= vertical * ChartDataLoader.GetDoubleValue(29);
      } else {
        center.Y += vertical * ChartDataLoader.GetDoubleValue(29);
      }
      return center;
    }

    public void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state, IHierarchyPointView root, double startAngle, double sweep, double innerRadiusRatio, double? optionalValue) {
      // The trial arc below has no tree behind it. Only the ratio between its box and the
      // available area is used, to scale the trial radius up to a limit where that bare arc would
      // fill the smaller dimension.
      IPoint center = new Point2D(bounds.Left + bounds.width / ChartDataLoader.GetDoubleValue(16), bounds.Top + bounds.height / ChartDataLoader.GetDoubleValue(16));
      IRectangle available = bounds.clone();
      double radius = ChartDataLoader.GetDoubleValue(25);
      IRectangle initial = GetArcBounds(center, radius, startAngle, sweep, innerRadiusRatio * radius);
      double maxRadius = MathHelper.smaller(available.width / initial.width, available.height / initial.height) * radius;
      double minRadius = ChartDataLoader.GetDoubleValue(0);
      List<object> fit = FitRadius(surface, available, state, center, minRadius, maxRadius, root, startAngle, sweep, innerRadiusRatio, optionalValue);
      radius = (double)ArrayExtensions.Get<object>(fit, ChartDataLoader.GetIntValue(0));
      IRectangle measured = (IRectangle)ArrayExtensions.Get<object>(fit, ChartDataLoader.GetIntValue(1));
      if (measured != null) {
        // Shifting the center by the measured box's left and top moves the layout so its box
        // begins at the origin. The second measurement then gives edge offsets against the
        // available rectangle, which AdjustCenter uses.
        center = new Point2D(center.X - measured.Left, center.Y - measured.Top);
        IRectangle layoutBounds = MeasureLayout(surface, available, state, center, radius, root, startAngle, sweep, innerRadiusRatio, optionalValue);
        if (layoutBounds != null) {
          double leftOffset = layoutBounds.Left - available.Left;
          double topOffset = layoutBounds.Top - available.Top;
          double rightOffset = layoutBounds.right - available.right;
          double bottomOffset = layoutBounds.bottom - available.bottom;
          center = AdjustCenter(center, leftOffset, rightOffset, topOffset, bottomOffset);
        }
      }
      // This final pass is needed because the last MeasureLayout ran before AdjustCenter moved the
      // center.
      SunburstLayout layout = new SunburstLayout();
      layout.covert(root, center.X, center.Y, startAngle, sweep, innerRadiusRatio * radius, radius, optionalValue, surface);
    }
  }

  internal class PolarPlotLayoutBuilder : ISunburstPlotLayoutBuilder, IInterfaceQuery {
    /// <summary>
    /// Answers only to the one name it compares against, and returns itself as that interface.
    /// </summary>
    public IInterfaceQuery queryInterface(string name) {
      if (name == TextResources.DecodeText("", 60103)) {
        return this;
      }
      return null;
    }

    /// <summary>
    /// The config is not read: every non-null plot view gets a new PolarPlotLayout, and a null view
    /// gets null.
    /// </summary>
    public ISunburstPlotLayout _buildPlotViewLayout(ISunburstPlotView plotView, IPluginConfig config) {
      if (plotView != null) {
        return new PolarPlotLayout();
      }
      return null;
    }
  }
}
