/*
 * Lays out a radar chart inside a given rectangle, for coordinate system views that are radial
 * traversals of one of two definition types. The angle axes are measured first to find how much
 * room their outer labels need. A low/high search then picks the largest radius whose trial layout
 * of axes, titles and plot labels still fits. Next the centre is moved to honour a minimum inner
 * size or a margin rectangle, or to balance any overflow. Finally the angle axes are laid out from
 * last to first on shrinking radii, then the radius axes. Axis scale ranges and the render state
 * are changed on every trial, so the final layout pass must come last.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RadarCoordinateSystemLayout : CoordinateSystemLayoutBase<IRadialAxisTraversal>
    {
        /// <summary>
        /// Returns the view only when it is both a cartesian coordinate system and a radial
        /// traversal, and its definition type equals one of two resource strings; any other view
        /// yields null.
        /// </summary>
        protected override IRadialAxisTraversal FilterView(ICoordinateSystemView a)
        {
            // The definition type is read before the interface checks, so _getDefinition runs for
            // every view passed in.
            string type = a._getDefinition()._getType();
            if (a is ICartesianCoordinateSystem && a is IRadialAxisTraversal)
            {
                if (type == TextResources.DecodeText("", 61173) || type == TextResources.DecodeText("", 58444))
                {
                    return a as IRadialAxisTraversal;
                }
            }

            return null;
        }

        /// <summary>
        /// Turns the traversal into a plot rectangle in several steps. It reserves outer space for
        /// the angle axes, searches for a fitting radius, then corrects the centre and radius for a
        /// minimum size, a margin or overflow. Last it lays out every axis on the final radius. The
        /// returned rectangle is a square around the final centre.
        /// </summary>
        protected override IPlotRects CreateCoordinateSystem(IRadialAxisTraversal a, IRenderSurface b, IRenderState c, IRectangle d)
        {
            // When an axis can scroll, the available area is divided by its view size, so gridRect
            // covers one visible page rather than the whole scrolled extent.
            double xViewCount = a._horizontalCanScroll() ? a._horizontalViewSize : ChartDataLoader.GetDoubleValue(1);
            double yViewCount = a._verticalCanScroll() ? a._verticalViewSize : ChartDataLoader.GetDoubleValue(1);

            // Horizontal axis views become radius axes and vertical ones become angle axes, and
            // only views whose scale model has a scale are kept. The cast assumes every kept view
            // implements IRadialAxisLayout.
            List<IRadialAxisLayout> radiusAxisViews = ArrayExtensions.asArray<IRadialAxisLayout>(ArrayExtensions.filter<IAxisView>(a._getHorizontalAxisViews(), axisView => axisView._scaleModel._hasScale()));
            List<IRadialAxisLayout> angleAxisViews = ArrayExtensions.asArray<IRadialAxisLayout>(ArrayExtensions.filter<IAxisView>(a._getVerticalAxisViews(), axisView => axisView._scaleModel._hasScale()));

            IPlotListView plotView = a._getPlotListView();
            IPlotViewBase[] plotViewArr = a._getPlotViews();

            var gridRect = new Rectangle(d.Left, d.Top, d.width / xViewCount, d.height / yViewCount);
            double bottomConsumeSize = ChartDataLoader.GetDoubleValue(0);
            var xOuterConsumeSizeList = new List<double>();
            var yOuterConsumeSizeList = new List<double>();
            // Each angle axis pushes zero-filled entries into both lists. The later Get and Set
            // calls by axis index assume these lists line up with angleAxisViews.
            for (int index = ChartDataLoader.GetIntValue(0); index < angleAxisViews.Count; index += ChartDataLoader.GetIntValue(1))
            {
                IRadialAxisLayout axis = ArrayExtensions.Get<IRadialAxisLayout>(angleAxisViews, index);
                ArrayExtensions.Push<double>(xOuterConsumeSizeList, new double[ChartDataLoader.GetIntValue(1)]);
                ArrayExtensions.Push<double>(yOuterConsumeSizeList, new double[ChartDataLoader.GetIntValue(1)]);
                // Axes whose position is 0 reserve nothing; their slots stay zero.
                if ((int)axis.position != 0)
                {
                    var measureSize = new RegionSize(gridRect.width, gridRect.height);
                    ISize outerConsumeSize = axis._measure(b, measureSize)._size;
                    // The y slot gets the full measured height. The x slot gets only what lies
                    // beyond the labels and axis line. Example: height 30, label height 12, line
                    // width 2 gives y slot 30 and x slot 16, and adds 16 to bottomConsumeSize.
                    ArrayExtensions.Set<double>(yOuterConsumeSizeList, index, ArrayExtensions.Get<double>(yOuterConsumeSizeList, index) + outerConsumeSize.height);
                    ArrayExtensions.Set<double>(xOuterConsumeSizeList, index, ArrayExtensions.Get<double>(xOuterConsumeSizeList, index) + (outerConsumeSize.height - axis._axisLabelHeight - axis._getAxisLineWidth()));
                    bottomConsumeSize += ArrayExtensions.Get<double>(xOuterConsumeSizeList, index);
                }
            }

            IRectangle coordSysRect = gridRect.clone();
            // The x slots of all angle axes are summed and taken off the height, so the radar is
            // fitted into what remains.
            coordSysRect.height -= bottomConsumeSize;
            // A trial centre and trial radius are used only to measure the shape of the radar. The
            // extent points scale linearly with the radius and shift with the centre, so only
            // their ratio to the radius matters here.
            IPoint grid = new Point2D(d.Left + d.width / ChartDataLoader.GetDoubleValue(16), d.Top + d.height / ChartDataLoader.GetDoubleValue(16));
            double radiusSize = ChartDataLoader.GetDoubleValue(25);
            IRectangle radarViewRect = _computeRadarStyleViewSize(angleAxisViews, grid, radiusSize);
            // Scales the trial radius by how many times the trial extent fits the space. Example:
            // if a trial radius r gives an extent 2r wide and r high and the space is 400 by 300,
            // the result is min(200/r, 300/r) * r = 200.
            double maxRadius = MathHelper.smaller(coordSysRect.width / radarViewRect.width, coordSysRect.height / radarViewRect.height) * radiusSize;
            double minRadius = ChartDataLoader.GetDoubleValue(0);

            // searchRadius returns a boxed radius at index 0 and the layout rectangle at index 1,
            // hence the casts below.
            List<object> searchResult = searchRadius(b, coordSysRect, c, grid, minRadius, maxRadius, radiusAxisViews, angleAxisViews, plotViewArr, plotView);
            radiusSize = (double)ArrayExtensions.Get<object>(searchResult, ChartDataLoader.GetIntValue(0));
            IRectangle searchedRect = (IRectangle)ArrayExtensions.Get<object>(searchResult, ChartDataLoader.GetIntValue(1));

            // searchedRect is null only when the search loop never ran, for example when maxRadius
            // is below minRadius or is NaN. In that case the centre and radius keep their trial
            // values.
            if (searchedRect != null)
            {
                // Moves the centre by the negative of the found extent's top-left, so an extent
                // starting at (Left, Top) is shifted to start at the origin.
                grid = new Point2D(grid.X - searchedRect.Left, grid.Y - searchedRect.Top);

                // A square around the centre whose side is the radius times the loaded factor. It
                // is the starting point for the minimum-size and margin corrections.
                IRectangle innerMinSizeRect = new Rectangle(grid.X - radiusSize, grid.Y - radiusSize, ChartDataLoader.GetDoubleValue(16) * radiusSize, ChartDataLoader.GetDoubleValue(16) * radiusSize);
                IRectangle plotsMarginRect = c._plotsMarginRectangle;
                SizeOption innerMinSize = plotView._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().innerMinSize;
                double width;
                double height;

                // The minimum inner size is used only when no margin rectangle is set. If a margin
                // rectangle exists, the branch below replaces the radius and centre anyway.
                if (innerMinSize != null && plotsMarginRect == null)
                {
                    innerMinSizeRect = applyInnerMinSize(innerMinSizeRect, d, innerMinSize);
                    if (innerMinSizeRect != null)
                    {
                        width = innerMinSizeRect.right - innerMinSizeRect.Left;
                        height = innerMinSizeRect.bottom - innerMinSizeRect.Top;
                        // The radius is taken from the shorter side. Along the longer side the
                        // centre sits at a fixed fraction of that side. Along the shorter side it
                        // sits one radius from the near edge.
                        radiusSize = MathHelper.smaller(width, height) * ChartDataLoader.GetDoubleValue(29);
                        if (width > height)
                        {
                            grid.X = innerMinSizeRect.Left + innerMinSizeRect.width * ChartDataLoader.GetDoubleValue(29);
                            grid.Y = innerMinSizeRect.Top + radiusSize;
                        }
                        else
                        {
                            grid.X = innerMinSizeRect.Left + radiusSize;
                            grid.Y = innerMinSizeRect.Top + innerMinSizeRect.height * ChartDataLoader.GetDoubleValue(29);
                        }
                    }
                }

                // With a margin rectangle the square is stretched so its right and bottom edges
                // meet the margin, and radius and centre are derived from it. The axes are then
                // laid out once more at that radius. The returned extent is ignored, so the centre
                // is not shifted for overflow in this case.
                if (plotsMarginRect != null)
                {
                    ClampRect(innerMinSizeRect, plotsMarginRect);
                    width = innerMinSizeRect.right - innerMinSizeRect.Left;
                    height = innerMinSizeRect.bottom - innerMinSizeRect.Top;
                    radiusSize = MathHelper.smaller(width, height) * ChartDataLoader.GetDoubleValue(29);
                    if (width > height)
                    {
                        grid.X = innerMinSizeRect.Left + innerMinSizeRect.width * ChartDataLoader.GetDoubleValue(29);
                        grid.Y = innerMinSizeRect.Top + radiusSize;
                    }
                    else
                    {
                        grid.X = innerMinSizeRect.Left + radiusSize;
                        grid.Y = innerMinSizeRect.Top + innerMinSizeRect.height * ChartDataLoader.GetDoubleValue(29);
                    }

                    adjustPlotViews(b, coordSysRect, c, grid, radiusSize, radiusAxisViews, angleAxisViews, plotViewArr, plotView);
                }
                else
                {
                    // The layout is rerun at the chosen radius. This matters because searchRadius
                    // leaves behind the state of its last trial, which can differ from the radius
                    // it returns.
                    IRectangle layoutRect = adjustPlotViews(b, coordSysRect, c, grid, radiusSize, radiusAxisViews, angleAxisViews, plotViewArr, plotView);
                    if (layoutRect != null)
                    {
                        // Signed distances from each edge of the available rectangle to the
                        // laid-out extent. Left and top are negative when the extent spills out on
                        // that side; right and bottom are positive when it does.
                        double left = layoutRect.Left - coordSysRect.Left;
                        double right = layoutRect.right - coordSysRect.right;
                        double top = layoutRect.Top - coordSysRect.Top;
                        double bottom = layoutRect.bottom - coordSysRect.bottom;
                        grid = adjustGrid(grid, left, right, top, bottom);
                    }
                }
            }

            // Radii at or above the loaded threshold are reduced by a fixed amount before the
            // final layout.
            if (radiusSize >= ChartDataLoader.GetDoubleValue(1))
            {
                radiusSize -= ChartDataLoader.GetDoubleValue(29);
            }

            IRectangle viewRect = gridRect.clone();
            double lastSecondRadiusSize = ChartDataLoader.GetDoubleValue(0);
            // Angle axes are laid out from the last index down. Each one's radius is cut by the
            // total outer space of the axes already placed, and clamped at zero. Example: radius
            // 100 and a y slot of 10 for each of three axes gives radii 100, 90 and 70. The cut
            // compounds because the running total is subtracted each time.
            for (int id = angleAxisViews.Count - ChartDataLoader.GetIntValue(1); id >= ChartDataLoader.GetIntValue(0); id -= ChartDataLoader.GetIntValue(1))
            {
                IRadialAxisLayout axis = ArrayExtensions.Get<IRadialAxisLayout>(angleAxisViews, id);

                radiusSize -= lastSecondRadiusSize;
                if (radiusSize < ChartDataLoader.GetDoubleValue(0))
                {
                    radiusSize = ChartDataLoader.GetDoubleValue(0);
                }

                // layoutAngleAxis also shrinks the shared viewRect by each axis's x slot, so
                // earlier-indexed axes get a shorter rectangle.
                lastSecondRadiusSize = layoutAngleAxis(axis, b, c, viewRect, radiusSize, grid, lastSecondRadiusSize,
                    ArrayExtensions.Get<double>(yOuterConsumeSizeList, id), ArrayExtensions.Get<double>(xOuterConsumeSizeList, id));
            }

            // Radius axes use the radius left after the angle loop, which is also the radius of
            // the returned square.
            foreach (IRadialAxisLayout scale in radiusAxisViews)
            {
                setRadiusRange(scale, scale._innerRadius * radiusSize, radiusSize);
                layoutAxisView(scale, b, c, viewRect, radiusSize, grid);
            }

            return new PlotCoordinateSystem(new Rectangle(grid.X - radiusSize, grid.Y - radiusSize, radiusSize * ChartDataLoader.GetDoubleValue(16), radiusSize * ChartDataLoader.GetDoubleValue(16)), null);
        }

        /// <summary>
        /// After clamping, the left and top edges are no further out than the bounds. The right and
        /// bottom edges always end exactly on bounds.right and bounds.bottom: they are trimmed when
        /// they stick out and stretched when they fall short. Example: a rect spanning 10 to 50 in
        /// bounds 0 to 100 keeps Left 10 and widens to end at 100.
        /// </summary>
        protected override void ClampRect(IRectangle rect, IRectangle bounds)
        {
            if (rect.Left < bounds.Left)
            {
                rect.Left = bounds.Left;
            }

            if (rect.right > bounds.right)
            {
                rect.width = bounds.right - rect.Left;
            }
            else
            {
                rect.width += bounds.right - rect.right;
            }

            if (rect.Top < bounds.Top)
            {
                rect.Top = bounds.Top;
            }

            if (rect.bottom > bounds.bottom)
            {
                rect.height = bounds.bottom - rect.Top;
                return;
            }

            rect.height += bounds.bottom - rect.bottom;
        }

        /// <summary>
        /// Hook for the start angle used only when measuring the radar extent. adjustPlotViews and
        /// layoutAngleAxis read _startAngle directly.
        /// </summary>
        protected virtual double _getStartAngle(IRadialAxisLayout it)
        {
            return it._startAngle();
        }

        /// <summary>
        /// Builds the bounding box of every axis's arc at the given centre and radius. Each axis
        /// contributes its start and end angles and every multiple of the angle step in between. At
        /// each sampled angle it adds a point on the outer radius and one on the inner radius.
        /// </summary>
        private IRectangle _computeRadarStyleViewSize(List<IRadialAxisLayout> axisViews, IPoint grid, double radiusSize)
        {
            var rects = new List<IPoint>();
            foreach (IRadialAxisLayout scale in axisViews)
            {
                double startAngle = _getStartAngle(scale);
                // The end angle and the stepped samples are rounded with _toFixed, so that the
                // exact-match indexOf tests below can find equal values.
                double endAngle = MathHelpers._toFixed(startAngle + scale._sweep, ChartDataLoader.GetDoubleValue(43), ChartDataLoader.GetIntValue(1) != 0);
                var gridPoints = new List<double>();
                // The smallest multiple of the step that is not below startAngle, which is where
                // sampling begins.
                double waterFall = MathHelper.ceil(startAngle / (MathHelper.PI / ChartDataLoader.GetDoubleValue(16))) * (MathHelper.PI / ChartDataLoader.GetDoubleValue(16));

                while (waterFall < endAngle)
                {
                    ArrayExtensions.Push<double>(gridPoints, new[] { MathHelpers._toFixed(waterFall, ChartDataLoader.GetDoubleValue(43), ChartDataLoader.GetIntValue(1) != 0) });
                    waterFall += MathHelper.PI / ChartDataLoader.GetDoubleValue(16);
                }

                // indexOf compares values exactly, so the unrounded startAngle is added unless a
                // sample equals it exactly.
                if (ArrayExtensions.indexOf<double>(gridPoints, startAngle) < ChartDataLoader.GetIntValue(0))
                {
                    ArrayExtensions.Push<double>(gridPoints, new[] { startAngle });
                }

                if (ArrayExtensions.indexOf<double>(gridPoints, endAngle) < ChartDataLoader.GetIntValue(0))
                {
                    ArrayExtensions.Push<double>(gridPoints, new[] { endAngle });
                }

                // The inner radius is a fraction of the radius given by the axis's _innerRadius,
                // so a hole in the middle also bounds the box.
                double innerRadius = scale._innerRadius * radiusSize;
                foreach (double rad in gridPoints)
                {
                    double cosRad = MathHelper.cos(rad);
                    double sinRad = MathHelper.sin(rad);

                    IPoint maxPoint = grid.clone();
                    maxPoint.X += radiusSize * cosRad;
                    maxPoint.Y += radiusSize * sinRad;
                    ArrayExtensions.Push<IPoint>(rects, new[] { maxPoint });

                    IPoint minPoint = grid.clone();
                    minPoint.X += innerRadius * cosRad;
                    minPoint.Y += innerRadius * sinRad;
                    ArrayExtensions.Push<IPoint>(rects, new[] { minPoint });
                }
            }

            double left = ChartDataLoader.GetDoubleValue(2);
            double top = ChartDataLoader.GetDoubleValue(2);
            double right = ChartDataLoader.GetDoubleValue(2);
            double bottom = ChartDataLoader.GetDoubleValue(2);
            // Each bound is taken from the point outright while it is still NaN, and is otherwise
            // the min or max against the point.
            foreach (IPoint point in rects)
            {
                left = DoubleHelper.isNaN(left) ? point.X : MathHelper.smaller(point.X, left);
                right = DoubleHelper.isNaN(right) ? point.X : MathHelper.larger(point.X, right);
                top = DoubleHelper.isNaN(top) ? point.Y : MathHelper.smaller(point.Y, top);
                bottom = DoubleHelper.isNaN(bottom) ? point.Y : MathHelper.larger(point.Y, bottom);
            }

            return new Rectangle(left, top, right - left, bottom - top);
        }

        /// <summary>
        /// The angle range runs from the start angle to the start plus the sweep. It is virtual, so
        /// subclasses can change it.
        /// </summary>
        protected virtual void setAngleRange(IRadialAxisLayout a, double b, double c)
        {
            a._scaleModel._setRange(new List<double> { b, b + c });
        }

        /// <summary>
        /// Unlike setAngleRange, the two values are used as the range ends directly, here inner
        /// radius to outer radius.
        /// </summary>
        protected void setRadiusRange(IRadialAxisLayout a, double b, double c)
        {
            a._scaleModel._setRange(new List<double> { b, c });
        }

        /// <summary>
        /// One trial layout at a given centre and radius. It sets the scale ranges, crosses the
        /// axis origins and picks tick counts from label sizes. Then it lays out the axes, titles
        /// and plot views and returns the union of the radar extent with every axis and plot label
        /// shape. It is called many times by searchRadius and again by CreateCoordinateSystem. Each
        /// call resets the axis label list in the render state.
        /// </summary>
        private IRectangle adjustPlotViews(IRenderSurface gcontext, IRectangle outerConsumeSizeRect, IRenderState rcontext, IPoint grid, double radiusSize,
                                           List<IRadialAxisLayout> xViewDefsList, List<IRadialAxisLayout> yViewDefsList, IPlotViewBase[] plotViewArr, IPlotListView plotView)
        {
            rcontext._axisLabels = new List<RotatedShape>();
            IRadialAxisLayout yScaleModelTuple = ArrayExtensions.Get<IRadialAxisLayout>(yViewDefsList, ChartDataLoader.GetIntValue(0));
            IRadialAxisLayout xScaleModelTuple = ArrayExtensions.Get<IRadialAxisLayout>(xViewDefsList, ChartDataLoader.GetIntValue(0));

            foreach (IRadialAxisLayout scale in yViewDefsList)
            {
                setAngleRange(scale, scale._startAngle(), scale._sweep);
            }

            foreach (IRadialAxisLayout scale in xViewDefsList)
            {
                setRadiusRange(scale, scale._innerRadius * radiusSize, radiusSize);
            }

            // Each angle axis whose origin falls within the first radius axis's minimum to maximum
            // gets its origin radius from that scale. A missing minimum or maximum is replaced by
            // a loaded constant. Each test turns a comparison into 1 or 0 and matches it against a
            // loaded integer.
            if (xScaleModelTuple != null)
            {
                double minimum = xScaleModelTuple._scaleModel._minimum ?? ChartDataLoader.GetDoubleValue(0);
                double maximum = xScaleModelTuple._scaleModel._maximum ?? ChartDataLoader.GetDoubleValue(0);
                foreach (IRadialAxisLayout scale in yViewDefsList)
                {
                    double? origin = scale._getAcutalOrigin();
                    if (origin.HasValue
                        && (!(origin.Value >= minimum) ? 1 : 0) == ChartDataLoader.GetIntValue(0)
                        && (!(origin.Value <= maximum) ? 1 : 0) == ChartDataLoader.GetIntValue(0))
                    {
                        double offset = xScaleModelTuple != null ? xScaleModelTuple._getRadiusOffset() : ChartDataLoader.GetDoubleValue(0);
                        scale._setOriginRadius(xScaleModelTuple._scaleModel._value(origin + offset));
                    }
                }
            }

            // Likewise, radius axes whose origin falls within the first angle axis's minimum to
            // maximum get an origin angle from that angle scale.
            if (yScaleModelTuple != null)
            {
                double minimum = yScaleModelTuple._scaleModel._minimum ?? ChartDataLoader.GetDoubleValue(0);
                double maximum = yScaleModelTuple._scaleModel._maximum ?? ChartDataLoader.GetDoubleValue(0);
                foreach (IRadialAxisLayout scale in xViewDefsList)
                {
                    double? origin = scale._getAcutalOrigin();
                    if (origin.HasValue
                        && (!(origin.Value >= minimum) ? 1 : 0) == ChartDataLoader.GetIntValue(0)
                        && (!(origin.Value <= maximum) ? 1 : 0) == ChartDataLoader.GetIntValue(0))
                    {
                        scale._setOriginAngle(yScaleModelTuple._scaleModel._value(origin));
                    }
                }
            }

            // Holds the label height of the last angle axis with a nonzero position; the loop
            // overwrites it rather than summing.
            double yLabelHeight = ChartDataLoader.GetDoubleValue(0);
            foreach (IRadialAxisLayout scale in yViewDefsList)
            {
                var measureSize = new RegionSize(outerConsumeSizeRect.width, outerConsumeSizeRect.height);
                if (!(scale._scaleModel._scale is IDataTickScale))
                {
                    ISize maxLabelSize = scale._measureMaxLabelSize(gcontext);
                    // Tick counts are computed only for scales that are not data-tick scales, from
                    // the largest label size and the space available.
                    scale._scaleModel._setTickNumber(scale._getAnnoNumber(ChartDataLoader.GetIntValue(1) != 0, measureSize.height, maxLabelSize));
                }

                if ((int)scale.position != 0)
                {
                    yLabelHeight = scale._axisLabelHeight;
                }
            }

            foreach (IRadialAxisLayout scale in xViewDefsList)
            {
                if ((int)scale.position != 0)
                {
                    var measureSize = new RegionSize(outerConsumeSizeRect.width, outerConsumeSizeRect.height - yLabelHeight);
                    scale._measure(gcontext, measureSize);
                }

                if (!(scale._scaleModel._scale is IDataTickScale))
                {
                    ISize maxLabelSize = scale._measureMaxLabelSize(gcontext);
                    // Radius axis ticks are computed over the radius plus the angle labels, times
                    // a loaded factor.
                    double length = (yLabelHeight + radiusSize) * ChartDataLoader.GetDoubleValue(16);
                    scale._scaleModel._setTickNumber(scale._getAnnoNumber(ChartDataLoader.GetIntValue(0) != 0, length, maxLabelSize));
                }
            }

            // Plot views initialise their axis scales only after the ranges and tick counts above
            // have been set.
            foreach (IPlotViewBase it in plotView._getPlotViews())
            {
                if (it is ICartesianPlotView radarStylePlotView)
                {
                    radarStylePlotView._initAxisScale(gcontext);
                }
            }

            var seriesAxisLabels = new List<RotatedShape>();
            var plotLabels = new List<RotatedShape>();
            // The extent is recomputed at this trial's radius and passed as the layout rectangle
            // for every axis.
            IRectangle coordSysRect = _computeRadarStyleViewSize(yViewDefsList, grid, radiusSize);

            foreach (IRadialAxisLayout xViewDefs in yViewDefsList)
            {
                xViewDefs._radius = radiusSize;
                xViewDefs.CenterX = grid.X;
                xViewDefs.CenterY = grid.Y;
                xViewDefs._layout(gcontext, coordSysRect, rcontext);
                ArrayExtensions.Push<RotatedShape>(seriesAxisLabels, ArrayExtensions.toArray<RotatedShape>(xViewDefs._getLayoutShapes(ChartDataLoader.GetIntValue(0) != 0)));
            }

            foreach (IRadialAxisLayout yViewDefs in xViewDefsList)
            {
                yViewDefs._radius = radiusSize;
                yViewDefs.CenterX = grid.X;
                yViewDefs.CenterY = grid.Y;
                yViewDefs._layout(gcontext, coordSysRect, rcontext);
                IAxisTitleView titleView = yViewDefs._titleView();
                if (titleView != null)
                {
                    // Wrapping is switched off only while a radius axis title is laid out, then
                    // restored.
                    rcontext._ignoreWrap = ChartDataLoader.GetIntValue(1) != 0;
                    titleView._layout(gcontext, coordSysRect, rcontext);
                    rcontext._ignoreWrap = ChartDataLoader.GetIntValue(0) != 0;
                }

                ArrayExtensions.Push<RotatedShape>(seriesAxisLabels, ArrayExtensions.toArray<RotatedShape>(yViewDefs._getLayoutShapes(ChartDataLoader.GetIntValue(0) != 0)));
            }

            List<ICartesianPlotView> radarStylePlotViews = ArrayExtensions.asArray<ICartesianPlotView>(plotViewArr);
            foreach (ICartesianPlotView radarStylePlotView in radarStylePlotViews)
            {
                // Each plot view gets its own copy of the centre, so later changes to grid do not
                // move a view's centre.
                radarStylePlotView._setCenter(grid.clone());
            }

            plotView._layout(gcontext, outerConsumeSizeRect, rcontext);
            foreach (ICartesianPlotView radarStylePlotView in radarStylePlotViews)
            {
                ArrayExtensions.Push<RotatedShape>(plotLabels, ArrayExtensions.toArray<RotatedShape>(radarStylePlotView._getLayoutShapes()));
            }

            // Axis label shapes are merged into the extent first, then plot labels. Each rotated
            // shape is reduced to the axis-aligned box of its four corners.
            IRectangle axisRect = coordSysRect.clone();
            foreach (RotatedShape shape in seriesAxisLabels)
            {
                double left = MathHelper.min(shape.leftTop.X, shape.rightTop.X, shape.rightBottom.X, shape.leftBottom.X);
                double right = MathHelper.max(shape.leftTop.X, shape.rightTop.X, shape.rightBottom.X, shape.leftBottom.X);
                double top = MathHelper.min(shape.leftTop.Y, shape.rightTop.Y, shape.rightBottom.Y, shape.leftBottom.Y);
                double bottom = MathHelper.max(shape.leftTop.Y, shape.rightTop.Y, shape.rightBottom.Y, shape.leftBottom.Y);
                axisRect = RectangleUtil._unionOfRectangles(new IRectangle[] { axisRect, new Rectangle(left, top, right - left, bottom - top) });
            }

            IRectangle resultRect = axisRect.clone();
            foreach (RotatedShape shape in plotLabels)
            {
                double left = MathHelper.min(shape.leftTop.X, shape.rightTop.X, shape.rightBottom.X, shape.leftBottom.X);
                double right = MathHelper.max(shape.leftTop.X, shape.rightTop.X, shape.rightBottom.X, shape.leftBottom.X);
                double top = MathHelper.min(shape.leftTop.Y, shape.rightTop.Y, shape.rightBottom.Y, shape.leftBottom.Y);
                double bottom = MathHelper.max(shape.leftTop.Y, shape.rightTop.Y, shape.rightBottom.Y, shape.leftBottom.Y);
                resultRect = RectangleUtil._unionOfRectangles(new IRectangle[] { resultRect, new Rectangle(left, top, right - left, bottom - top) });
            }

            return resultRect;
        }

        /// <summary>
        /// Narrows a low to high interval of radii, running a full trial layout at a point between
        /// the ends each time. An overflowing layout lowers high below that radius. A layout
        /// strictly smaller in both dimensions records that radius as the last fit and raises low.
        /// A layout that exactly matches either dimension stops the search. If the final trial
        /// overflows, the last fit is returned instead, unless that fit equals minRadius or none
        /// was recorded.
        /// </summary>
        private List<object> searchRadius(IRenderSurface gcontext, IRectangle outerConsumeSizeRect, IRenderState rcontext, IPoint grid, double minRadius, double maxRadius,
                                          List<IRadialAxisLayout> xViewDefsList, List<IRadialAxisLayout> yViewDefsList, IPlotViewBase[] plotViewArr, IPlotListView plotView)
        {
            double radiusSize = minRadius;
            IRectangle layoutRect = null;
            double fitRadiusSize = radiusSize;
            IRectangle fitLayoutRect = layoutRect;
            double low = minRadius;
            double high = maxRadius;
            // The overlap check flag is set to the same value before the search and after it.
            rcontext._checkOverlap = ChartDataLoader.GetIntValue(0) != 0;

            while (low <= high)
            {
                radiusSize = (high - low) / ChartDataLoader.GetDoubleValue(16) + low;
                layoutRect = adjustPlotViews(gcontext, outerConsumeSizeRect, rcontext, grid, radiusSize, xViewDefsList, yViewDefsList, plotViewArr, plotView);
                if (layoutRect.width > outerConsumeSizeRect.width || layoutRect.height > outerConsumeSizeRect.height)
                {
                    high = radiusSize - ChartDataLoader.GetDoubleValue(50);
                    continue;
                }

                if (!(layoutRect.width < outerConsumeSizeRect.width) || !(layoutRect.height < outerConsumeSizeRect.height))
                {
                    break;
                }

                low = radiusSize + ChartDataLoader.GetDoubleValue(50);
                fitRadiusSize = radiusSize;
                fitLayoutRect = layoutRect;
            }

            if (layoutRect != null && (layoutRect.width > outerConsumeSizeRect.width || layoutRect.height > outerConsumeSizeRect.height))
            {
                if (fitRadiusSize != minRadius && fitLayoutRect != null)
                {
                    radiusSize = fitRadiusSize;
                    layoutRect = fitLayoutRect;
                }
            }

            rcontext._checkOverlap = ChartDataLoader.GetIntValue(0) != 0;
            return new List<object> { radiusSize, layoutRect };
        }

        /// <summary>
        /// Moves the centre away from the side where the layout spills out, by a fraction of the
        /// summed edge distances. Example: left -20 and right 0 give a delta of 20; -20 is not
        /// above 0, so X moves right by 20 times the factor. Top and bottom are handled in the same
        /// way.
        /// </summary>
        private IPoint adjustGrid(IPoint a, double b, double c, double d, double e)
        {
            double deltaX = MathHelper.abs(b + c);
            if (b > MathHelper.abs(c))
            {
                a.X -= deltaX * ChartDataLoader.GetDoubleValue(29);
            }
            else
            {
                a.X += deltaX * ChartDataLoader.GetDoubleValue(29);
            }

            double deltaY = MathHelper.abs(d + e);
            if (d > MathHelper.abs(e))
            {
                a.Y -= deltaY * ChartDataLoader.GetDoubleValue(29);
            }
            else
            {
                a.Y += deltaY * ChartDataLoader.GetDoubleValue(29);
            }

            return a;
        }

        /// <summary>
        /// Widens or heightens the rectangle to the minimum size and never shrinks it. The growth
        /// is spread by moving the left or top edge by a share of the difference. One dimension
        /// type scales its value by the bounds size and the other uses the value as is. Any other
        /// type sets no minimum.
        /// </summary>
        private IRectangle applyInnerMinSize(IRectangle rect, IRectangle bounds, SizeOption innerMinSize)
        {
            if (innerMinSize == null)
            {
                return rect;
            }

            double? minHeight = null;
            Dimension height = innerMinSize.height;
            if (height != null)
            {
                if ((int)height.type == ChartDataLoader.GetIntValue(3))
                {
                    minHeight = height.value * bounds.height;
                }
                else if ((int)height.type == ChartDataLoader.GetIntValue(14))
                {
                    minHeight = height.value;
                }
            }

            double? minWidth = null;
            Dimension width = innerMinSize.width;
            if (width != null)
            {
                if ((int)width.type == ChartDataLoader.GetIntValue(3))
                {
                    minWidth = width.value * bounds.width;
                }
                else if ((int)width.type == ChartDataLoader.GetIntValue(14))
                {
                    minWidth = width.value;
                }
            }

            if (minWidth.HasValue && rect.width < minWidth)
            {
                double deltaWidth = minWidth.Value - rect.width;
                rect.Left -= deltaWidth * ChartDataLoader.GetDoubleValue(29);
                rect.width += deltaWidth;
            }

            if (minHeight.HasValue && rect.height < minHeight)
            {
                double deltaHeight = minHeight.Value - rect.height;
                rect.Top -= deltaHeight * ChartDataLoader.GetDoubleValue(29);
                rect.height += deltaHeight;
            }

            return rect;
        }

        /// <summary>
        /// Radius and centre must be set before _layout runs. The title is laid out in the same
        /// rectangle after the axis.
        /// </summary>
        protected void layoutAxisView(IRadialAxisLayout scale, IRenderSurface gcontext, IRenderState rcontext, IRectangle viewRect, double radiusSize, IPoint grid)
        {
            scale._radius = radiusSize;
            scale.CenterX = grid.X;
            scale.CenterY = grid.Y;
            scale._layout(gcontext, viewRect, rcontext);
            IAxisTitleView titleView = scale._titleView();
            if (titleView != null)
            {
                titleView._layout(gcontext, viewRect, rcontext);
            }
        }

        /// <summary>
        /// Sets the angle range and lays out the axis. It then shrinks the shared viewRect by
        /// bottomConsumeSize and returns the running outer consumption plus this axis's share. The
        /// caller subtracts that total from the radius of the next axis.
        /// </summary>
        protected virtual double layoutAngleAxis(IRadialAxisLayout scale, IRenderSurface gcontext, IRenderState rcontext, IRectangle viewRect, double radiusSize, IPoint grid,
                                                 double lastSecondRadiusSize, double outerConsumeSize, double bottomConsumeSize)
        {
            setAngleRange(scale, scale._startAngle(), scale._sweep);
            layoutAxisView(scale, gcontext, rcontext, viewRect, radiusSize, grid);
            lastSecondRadiusSize += outerConsumeSize;
            viewRect.height -= bottomConsumeSize;
            return lastSecondRadiusSize;
        }
    }
}
