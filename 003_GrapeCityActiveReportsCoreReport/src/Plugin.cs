/*
 * Lays out a radial Sankey coordinate system by choosing a center and radius so the ring and its
 * plot layout shapes fit a rectangle. CreateCoordinateSystem estimates the ring extent at a trial
 * radius and scales it to an upper radius bound. FitRadius then searches radii between the bounds
 * by calling LayoutPlots, which writes center and radius into the view, lays out the plot list and
 * unions the shapes with the ring bounds. The result is then adjusted by a minimum plot size, a
 * margin rectangle or the final layout's overshoot, and wrapped as a square plot rectangle.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class Plugin : CoordinateSystemLayoutBase<ISankeyRadialCoordinateView>, ICoordinateSystemLayoutPolicy, ICoordinateSystemLayoutPolicyBuilder, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// Name and Type come from encoded resource text and priority from the shared constant
        /// table; all three have private setters and are fixed here.
        /// </summary>
        public Plugin()
        {
            Name = TextResources.DecodeText("", 58830);
            Type = TextResources.DecodeText("", 57555);
            priority = ChartDataLoader.GetDoubleValue(0);
        }

        /// <summary>
        /// Any view that is not a radial Sankey view yields null, so only that kind reaches the
        /// layout methods below.
        /// </summary>
        protected override ISankeyRadialCoordinateView FilterView(ICoordinateSystemView view)
        {
            if (view is ISankeyRadialCoordinateView) return view as ISankeyRadialCoordinateView;
            return null;
        }

        protected override IPlotRects CreateCoordinateSystem(ISankeyRadialCoordinateView view, IRenderSurface surface, IRenderState state, IRectangle rect)
        {
            // The starting center is offset from the rectangle's top-left by its width and height,
            // each divided by one loaded factor; the same factor later turns a radius into the
            // side of the plot square.
            IPoint center = new Point2D(rect.Left + rect.width / ChartDataLoader.GetDoubleValue(16), rect.Top + rect.height / ChartDataLoader.GetDoubleValue(16));
            double radius = ChartDataLoader.GetDoubleValue(25);
            IRectangle bounds = rect.clone();
            IRectangle estimate = ComputeArcBounds(view, center, radius);
            // Ring bounds grow linearly with radius, so scaling by the smaller size ratio makes
            // the estimate fit both ways: bounds 400x300 and estimate 200x100 give ratios 2 and 3,
            // so maxRadius is twice the trial radius.
            double maxRadius = MathHelper.smaller(bounds.width / estimate.width, bounds.height / estimate.height) * radius;
            double minRadius = ChartDataLoader.GetDoubleValue(0);
            List<object> fit = FitRadius(surface, bounds, state, center, minRadius, maxRadius, view);
            // FitRadius packs the chosen radius as a boxed double at index 0 and its layout
            // rectangle at index 1; these casts depend on that order.
            radius = (double)ArrayExtensions.Get<object>(fit, 0);
            IRectangle fitted = (IRectangle)ArrayExtensions.Get<object>(fit, 1);
            // The layout is null only when the search loop never ran, which happens when minRadius
            // exceeds maxRadius; the unadjusted center is then used.
            if (fitted == null)
            {
                return CreatePlotRects(center, radius);
            }
            // Moves the center by the negative of the fitted layout's left and top coordinates.
            center = new Point2D(center.X - fitted.Left, center.Y - fitted.Top);
            IRectangle margin = state._plotsMarginRectangle;
            SizeOption minSize = view._getDefinition()._getPlotAreaOption().innerMinSize;
            // The square's top-left is the center minus the radius on both axes, and its side is
            // the radius times the factor used for the starting center.
            IRectangle plotRect = new Rectangle(center.X - radius, center.Y - radius, ChartDataLoader.GetDoubleValue(16) * radius, ChartDataLoader.GetDoubleValue(16) * radius);
            // The minimum size applies only without a margin rectangle; when a margin is set, the
            // clamp below decides the square instead.
            if (minSize != null && margin == null)
            {
                plotRect = ApplyMinSize(plotRect, rect, minSize);
                if (plotRect != null)
                {
                    double width = plotRect.right - plotRect.Left;
                    double height = plotRect.bottom - plotRect.Top;
                    radius = MathHelper.smaller(width, height) * ChartDataLoader.GetDoubleValue(29);
                    // The radius comes from the shorter side so the circle fits it. On the longer
                    // axis the center sits at a fixed fraction of the extent; on the shorter axis
                    // it sits one radius from the near edge.
                    if (width > height)
                    {
                        center.X = plotRect.Left + plotRect.width * ChartDataLoader.GetDoubleValue(29);
                        center.Y = plotRect.Top + radius;
                    }
                    else
                    {
                        center.X = plotRect.Left + radius;
                        center.Y = plotRect.Top + plotRect.height * ChartDataLoader.GetDoubleValue(29);
                    }
                }
            }
            // With a margin, the square is clamped to it and center and radius are derived the
            // same way. The layout then runs once more, and the result is returned without
            // recentering.
            if (margin != null)
            {
                ClampRect(plotRect, margin);
                double width = plotRect.right - plotRect.Left;
                double height = plotRect.bottom - plotRect.Top;
                radius = MathHelper.smaller(width, height) * ChartDataLoader.GetDoubleValue(29);
                if (width > height)
                {
                    center.X = plotRect.Left + plotRect.width * ChartDataLoader.GetDoubleValue(29);
                    center.Y = plotRect.Top + radius;
                }
                else
                {
                    center.X = plotRect.Left + radius;
                    center.Y = plotRect.Top + plotRect.height * ChartDataLoader.GetDoubleValue(29);
                }
                // The returned rectangle is ignored. The call is made so the view and plot list
                // take the final center and radius.
                LayoutPlots(surface, bounds, state, center, radius, view);
                return CreatePlotRects(center, radius);
            }
            IRectangle layout = LayoutPlots(surface, bounds, state, center, radius, view);
            if (layout != null)
            {
                // These are signed edge differences. For bounds spanning 0 to 500 and a layout
                // spanning 10 to 520, left is 10 and right is 20.
                double left = layout.Left - bounds.Left;
                double bottom = layout.bottom - bounds.bottom;
                double top = layout.Top - bounds.Top;
                double right = layout.right - bounds.right;
                center = OffsetCenter(center, left, right, top, bottom);
            }
            return CreatePlotRects(center, radius);
        }

        /// <summary>
        /// Builds a square with the radius-derived side and its top-left at the center minus the
        /// radius, with null as the second argument.
        /// </summary>
        private IPlotRects CreatePlotRects(IPoint center, double radius)
        {
            return new PlotCoordinateSystem(new Rectangle(center.X - radius, center.Y - radius, radius * ChartDataLoader.GetDoubleValue(16), radius * ChartDataLoader.GetDoubleValue(16)), null);
        }

        /// <summary>
        /// After clamping, the right and bottom edges always land on the limit's. For example, left
        /// 5 and width 100 against a limit of 10 to 90 become left 10 and width 80, and left 20 and
        /// width 50 grow to width 70.
        /// </summary>
        protected override void ClampRect(IRectangle rect, IRectangle limit)
        {
            if (rect.Left < limit.Left) rect.Left = limit.Left;
            if (rect.right > limit.right) rect.width = limit.right - rect.Left; else rect.width += limit.right - rect.right;
            if (rect.Top < limit.Top) rect.Top = limit.Top;
            if (rect.bottom > limit.bottom) rect.height = limit.bottom - rect.Top; else rect.height += limit.bottom - rect.bottom;
        }

        /// <summary>
        /// The plugin acts as its own layout policy, but only for radial Sankey views whose
        /// definition type equals one encoded string; every other view yields null.
        /// </summary>
        public ICoordinateSystemLayoutPolicy _buildCoordinateSystemViewLayoutPolicy(ICoordinateSystemView view, IPluginConfig config)
        {
            string type = view._getDefinition()._getType();
            if (view is ISankeyRadialCoordinateView)
            {
                if (type == TextResources.DecodeText("", 58415))
                {
                    return this;
                }
            }
            return null;
        }

        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }

        /// <summary>
        /// Returns itself for either of two encoded interface names and null for any other name.
        /// </summary>
        public IInterfaceQuery queryInterface(string name)
        {
            if (name == TextResources.DecodeText("", 63422) || name == TextResources.DecodeText("", 62674))
            {
                return this;
            }
            return null;
        }

        /// <summary>
        /// Builds the ring's bounding box from outer and inner points at sampled angles. The
        /// samples are each multiple of the step between the start and end angles, plus the two
        /// ends themselves.
        /// </summary>
        private IRectangle ComputeArcBounds(ISankeyRadialCoordinateView view, IPoint center, double radius)
        {
            var points = new List<IPoint>();
            double sweep = GetSweep(view);
            double startAngle = GetStartAngle(view);
            // The end angle is rounded the same way as the sampled angles, so the exact-match
            // lookups below compare like with like.
            double endAngle = MathHelpers._toFixed(startAngle + sweep, ChartDataLoader.GetDoubleValue(43), true);
            var angles = new List<double>();
            double quarter = MathHelper.PI / ChartDataLoader.GetDoubleValue(16);
            // Sampling starts at the first multiple of the step that is at or above the start
            // angle, because of the ceiling.
            double angle = MathHelper.ceil(new double?(startAngle / quarter)) * quarter;
            while (angle < endAngle)
            {
                ArrayExtensions.Push<double>(angles, new[] { MathHelpers._toFixed(angle, ChartDataLoader.GetDoubleValue(43), true) });
                angle += quarter;
            }
            // The start and end angles are added only when not already present, so no angle is
            // sampled twice. The list is never empty, so the box always has points.
            if (ArrayExtensions.indexOf<double>(angles, startAngle) < 0) ArrayExtensions.Push<double>(angles, new[] { startAngle });
            if (ArrayExtensions.indexOf<double>(angles, endAngle) < 0) ArrayExtensions.Push<double>(angles, new[] { endAngle });
            double innerRadius = GetInnerRadius(radius, view);
            foreach (double current in angles)
            {
                double cos = MathHelper.cos(current);
                double sin = MathHelper.sin(new double?(current));
                IPoint outer = center.clone();
                outer.X += radius * cos;
                outer.Y += radius * sin;
                ArrayExtensions.Push<IPoint>(points, new[] { outer });
                IPoint inner = center.clone();
                inner.X += innerRadius * cos;
                inner.Y += innerRadius * sin;
                ArrayExtensions.Push<IPoint>(points, new[] { inner });
            }
            // The isNaN checks let the first point replace a NaN start value, after which plain
            // min and max comparisons take over.
            double minX = ChartDataLoader.GetDoubleValue(2);
            double maxX = ChartDataLoader.GetDoubleValue(2);
            double minY = ChartDataLoader.GetDoubleValue(2);
            double maxY = ChartDataLoader.GetDoubleValue(2);
            foreach (IPoint point in points)
            {
                minX = DoubleHelper.isNaN(minX) ? point.X : MathHelper.smaller(point.X, minX);
                maxX = DoubleHelper.isNaN(maxX) ? point.X : MathHelper.larger(point.X, maxX);
                minY = DoubleHelper.isNaN(minY) ? point.Y : MathHelper.smaller(point.Y, minY);
                maxY = DoubleHelper.isNaN(maxY) ? point.Y : MathHelper.larger(point.Y, maxY);
            }
            return new Rectangle(minX, minY, maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Scales the configured sweep by PI over a loaded divisor, so the result can be added to
        /// the start angle and passed to cos and sin.
        /// </summary>
        private double GetSweep(ISankeyRadialCoordinateView view)
        {
            return view._getSankeyPlotView()._getSankeyRadialPlotDefinition()._getSankeyPlotConfigOption().sweep * MathHelper.PI / ChartDataLoader.GetDoubleValue(20);
        }

        private double GetStartAngle(ISankeyRadialCoordinateView view)
        {
            // The configured start angle is converted in the same way as the sweep and then offset
            // by a fixed multiple of PI.
            return view._getSankeyPlotView()._getSankeyRadialPlotDefinition()._getSankeyPlotConfigOption().startAngle * MathHelper.PI / ChartDataLoader.GetDoubleValue(20) + MathHelper.PI * ChartDataLoader.GetDoubleValue(28) / ChartDataLoader.GetDoubleValue(16);
        }

        /// <summary>
        /// The inner ring radius is the outer radius times a loaded constant minus the node height
        /// fraction, so it shrinks as the nodes get taller.
        /// </summary>
        private double GetInnerRadius(double radius, ISankeyRadialCoordinateView view)
        {
            ISankeyRadialPlotView plotView = view._getSankeyPlotView();
            return (ChartDataLoader.GetDoubleValue(1) - plotView._getSankeyRadialPlotDefinition()._nodeHeightInPercentageOfRadius) * radius;
        }

        /// <summary>
        /// Searches for a radius between the bounds. Each trial lays out the plots; a layout wider
        /// or taller than the bounds lowers the upper bound, and a layout with slack in both
        /// directions raises the lower bound. The radius and layout of the last trial are returned.
        /// </summary>
        private List<object> FitRadius(IRenderSurface surface, IRectangle bounds, IRenderState state, IPoint center, double minRadius, double maxRadius, ISankeyRadialCoordinateView view)
        {
            double radius = minRadius;
            double low = minRadius;
            double high = maxRadius;
            state._checkOverlap = false;
            IRectangle layout = null;
            while (low <= high)
            {
                radius = (high - low) / ChartDataLoader.GetDoubleValue(16) + low;
                layout = LayoutPlots(surface, bounds, state, center, radius, view);
                if (layout.width > bounds.width)
                {
                    // Moving a bound past the trial radius by a loaded step narrows the interval
                    // each pass, so the loop ends.
                    high = radius - ChartDataLoader.GetDoubleValue(50);
                    continue;
                }
                if (layout.height > bounds.height)
                {
                    high = radius - ChartDataLoader.GetDoubleValue(50);
                    continue;
                }
                // The search stops when the layout neither overflows nor is smaller in both
                // dimensions, meaning it exactly matches the bounds in at least one.
                if (!(layout.width < bounds.width) || !(layout.height < bounds.height))
                {
                    break;
                }
                low = radius + ChartDataLoader.GetDoubleValue(50);
            }
            state._checkOverlap = false;
            return new List<object>() { radius, layout };
        }

        /// <summary>
        /// Pushes center and radius into the view when it is IPolarSettable and lays out the plot
        /// list within the ring bounds. It returns the union of those bounds with the axis-aligned
        /// box of every rotated layout shape from each plot view.
        /// </summary>
        private IRectangle LayoutPlots(IRenderSurface surface, IRectangle bounds, IRenderState state, IPoint center, double radius, ISankeyRadialCoordinateView view)
        {
            var shapes = new List<RotatedShape>();
            IRectangle arcBounds = ComputeArcBounds(view, center, radius);
            var polar = view as IPolarSettable;
            if (polar != null)
            {
                polar._setCenter(center);
                polar._setRadius(radius);
            }
            IPlotListView plotList = view._getPlotListView();
            plotList._layout(surface, arcBounds, state);
            IPlotViewBase[] plotViews = plotList._getPlotViews();
            for (int index = 0; index < plotViews.Length; index += 1)
            {
                var plotView = plotViews[index] as ISankeyRadialPlotView;
                ArrayExtensions.Push<RotatedShape>(shapes, ArrayExtensions.toArray<RotatedShape>(plotView._getLayoutShapes()));
            }
            IRectangle result = arcBounds.clone();
            foreach (RotatedShape shape in shapes)
            {
                // The shapes may be rotated, so their extent is taken from all four corners.
                double right = MathHelper.max(shape.leftTop.X, shape.rightTop.X, shape.rightBottom.X, shape.leftBottom.X);
                double bottom = MathHelper.max(shape.leftTop.Y, shape.rightTop.Y, shape.rightBottom.Y, shape.leftBottom.Y);
                double left = MathHelper.min(shape.leftTop.X, shape.rightTop.X, shape.rightBottom.X, shape.leftBottom.X);
                double top = MathHelper.min(shape.leftTop.Y, shape.rightTop.Y, shape.rightBottom.Y, shape.leftBottom.Y);
                var rects = new IRectangle[ChartDataLoader.GetIntValue(3)];
                rects[0] = result;
                rects[1] = new Rectangle(left, top, right - left, bottom - top);
                result = RectangleUtil._unionOfRectangles(rects);
            }
            return result;
        }

        /// <summary>
        /// Grows the rectangle in place, never shrinking it, to the minimum width and height. One
        /// type code scales the value by the area's size and another uses the value as given; any
        /// other code is ignored. For width 100 and a minimum of 160, the growth is 60 and the left
        /// edge moves back by 60 times a loaded factor.
        /// </summary>
        private IRectangle ApplyMinSize(IRectangle rect, IRectangle area, SizeOption minSize)
        {
            if (minSize == null)
            {
                return rect;
            }
            double? minHeight = null;
            Dimension height = minSize.height;
            if (height != null)
            {
                if ((int)height.type == ChartDataLoader.GetIntValue(3))
                {
                    minHeight = height.value * area.height;
                }
                else if ((int)height.type == ChartDataLoader.GetIntValue(14))
                {
                    minHeight = height.value;
                }
            }
            double? minWidth = null;
            Dimension width = minSize.width;
            if (width != null)
            {
                if ((int)width.type == ChartDataLoader.GetIntValue(3))
                {
                    minWidth = width.value * area.width;
                }
                else if ((int)width.type == ChartDataLoader.GetIntValue(14))
                {
                    minWidth = width.value;
                }
            }
            if (minWidth.HasValue && rect.width < minWidth.Value)
            {
                double growth = minWidth.Value - rect.width;
                rect.Left -= growth * ChartDataLoader.GetDoubleValue(29);
                rect.width += growth;
            }
            if (minHeight.HasValue && rect.height < minHeight.Value)
            {
                double growth = minHeight.Value - rect.height;
                rect.Top -= growth * ChartDataLoader.GetDoubleValue(29);
                rect.height += growth;
            }
            return rect;
        }

        /// <summary>
        /// Moves the center in place by a fraction of the net edge difference on each axis. With
        /// left 10 and right 20, the horizontal difference is 30 and 10 is not above 20, so X
        /// increases by 30 times the factor.
        /// </summary>
        private IPoint OffsetCenter(IPoint center, double left, double right, double top, double bottom)
        {
            double horizontal = MathHelper.abs(new double?(left + right));
            if (left > MathHelper.abs(new double?(right)))
            {
                center.X -= horizontal * ChartDataLoader.GetDoubleValue(29);
            }
            else
            {
                center.X += horizontal * ChartDataLoader.GetDoubleValue(29);
            }
            double vertical = MathHelper.abs(new double?(top + bottom));
            if (top > MathHelper.abs(new double?(bottom)))
            {
                center.Y -= vertical * ChartDataLoader.GetDoubleValue(29);
            }
            else
            {
                center.Y += vertical * ChartDataLoader.GetDoubleValue(29);
            }
            return center;
        }
    }
}
