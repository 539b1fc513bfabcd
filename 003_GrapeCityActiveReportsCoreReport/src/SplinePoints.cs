/*
 * Turns a series' point views into the geometry a chart draws, and builds the point-series plot
 * that hosts those series. Each shape class keeps only points whose X and Y are both present and
 * not NaN, hands the coordinates to a curve or shape builder, and stores the resulting points and
 * per-segment coordinate lists. The shape classes are spline, polyline, tension line, capped area
 * and aspect line. A generic segment builder cuts a point list into runs of matching stroke style
 * and has a supplied factory turn each run into a segment. The plot and group views wire line
 * series into a cartesian plot and adjust null handling, padding, scaling and outline extension
 * for it.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Holds a spline through the series' valid points, with the series' pre- and next-points
    /// passed in as end conditions.
    /// </summary>
    internal class SplinePoints<TPoint> : ShapeSeriesBase<ICurveSeriesView, TPoint>, ISegmentProvider, ICurveSegmentView, ISegmentsProvider, IPathMetrics, IShapePoints, IInterfaceQuery where TPoint : ICurvePointView
    {
        public SplinePoints(ICurveSeriesView series, List<TPoint> points, IStyle2 style) : base(series, points, style)
        {
            // X and Y are gathered in parallel lists, so the Nth X and the Nth Y always belong to
            // the same kept point.
            List<double> xValues = new List<double>();
            List<double> yValues = new List<double>();
            // Points with a missing or NaN coordinate are skipped instead of breaking the list, so
            // a gap in the data shortens the input to the curve.
            ArrayExtensions.forEach<TPoint>(pointViews, point =>
            {
                double? x = point._getX();
                double? y = point._getY();
                if (x.HasValue && y.HasValue && !DoubleHelper.isNaN(x) && !DoubleHelper.isNaN(y))
                {
                    double[] xs = new double[ChartDataLoader.GetIntValue(1)];
                    xs[ChartDataLoader.GetIntValue(0)] = x.Value;
                    ArrayExtensions.Push<double>(xValues, xs);
                    double[] ys = new double[ChartDataLoader.GetIntValue(1)];
                    ys[ChartDataLoader.GetIntValue(0)] = y.Value;
                    ArrayExtensions.Push<double>(yValues, ys);
                }
            });
            // The neighbours outside the first and last entries of the unfiltered points list let
            // the spline bend naturally at its ends; both lookups take the same loader-derived
            // flag.
            IPoint prePoint = CreatePoint(seriesCurve._getPrePoint(ArrayExtensions.Get<TPoint>(points, ChartDataLoader.GetIntValue(0)), ChartDataLoader.GetIntValue(1) != 0));
            IPoint nextPoint = CreatePoint(seriesCurve._getNextPoint(ArrayExtensions.Get<TPoint>(points, points.Count - ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(1) != 0));
            SplineCurve curve = new SplineCurve(xValues, yValues, prePoint, nextPoint);
            // The drawn points come from the curve's own coordinates, not the input ones, so they
            // may outnumber the data points.
            shapePoints = CreatePoints(curve.Xs, curve.Ys);
            segmentXs = curve._getSegmentXs();
            segmentYs = curve._getSegmentYs();
        }
    }

    /// <summary>
    /// Joins the series' valid points with straight lines and keeps one coordinate pair per line
    /// segment.
    /// </summary>
    internal class PolylinePoints<TPoint> : ShapeSeriesBase<ICurveSeriesView, TPoint>, ISegmentProvider, ICurveSegmentView, ISegmentsProvider, IPathMetrics, IShapePoints, IInterfaceQuery where TPoint : ICurvePointView
    {
        public PolylinePoints(ICurveSeriesView series, List<TPoint> points, IStyle2 style) : base(series, points, style)
        {
            // The list must exist before the forEach, because CollectPoint appends to it.
            shapePoints = new List<IPoint>();
            ArrayExtensions.forEach<TPoint>(pointViews, new Action<TPoint>(CollectPoint));
            segmentXs = new List<List<double>>();
            segmentYs = new List<List<double>>();
            // Pairs each collected point with the one a loader-supplied step ahead; the bound
            // keeps the second index inside the list, so fewer than two valid points yield no
            // segments.
            for (int i = ChartDataLoader.GetIntValue(0); i < shapePoints.Count - ChartDataLoader.GetIntValue(1); i += ChartDataLoader.GetIntValue(1))
            {
                List<IPoint> pair = new List<IPoint>() { ArrayExtensions.Get<IPoint>(shapePoints, i), ArrayExtensions.Get<IPoint>(shapePoints, i + ChartDataLoader.GetIntValue(1)) };
                List<double>[] xs = new List<double>[ChartDataLoader.GetIntValue(1)];
                // Each segment is stored as a small list of its X values and a matching list of
                // its Y values.
                xs[ChartDataLoader.GetIntValue(0)] = ArrayExtensions.Map<double, IPoint>(pair, point => point.X);
                ArrayExtensions.Push<List<double>>(segmentXs, xs);
                List<double>[] ys = new List<double>[ChartDataLoader.GetIntValue(1)];
                ys[ChartDataLoader.GetIntValue(0)] = ArrayExtensions.Map<double, IPoint>(pair, point => point.Y);
                ArrayExtensions.Push<List<double>>(segmentYs, ys);
            }
        }

        /// <summary>
        /// Keeps a point only when both coordinates are present and not NaN, wrapping it as a
        /// Point2D in shapePoints.
        /// </summary>
        private void CollectPoint(TPoint point)
        {
            double? x = point._getX();
            double? y = point._getY();
            if (x.HasValue && y.HasValue && !DoubleHelper.isNaN(x) && !DoubleHelper.isNaN(y))
            {
                IPoint[] added = new IPoint[ChartDataLoader.GetIntValue(1)];
                added[ChartDataLoader.GetIntValue(0)] = new Point2D(x.Value, y.Value);
                ArrayExtensions.Push<IPoint>(shapePoints, added);
            }
        }
    }

    /// <summary>
    /// Builds a line of a given aspect, passing a flag and two numeric settings straight on to
    /// LineShape.
    /// </summary>
    internal class TensionLinePoints<TPoint> : ShapeSeriesBase<ICurveSeriesView, TPoint>, ISegmentProvider, ICurveSegmentView, ISegmentsProvider, IPathMetrics, IShapePoints, IInterfaceQuery where TPoint : ICurvePointView
    {
        public TensionLinePoints(ICurveSeriesView series, List<TPoint> points, IStyle2 style, LineAspect aspect, bool flag, double firstValue, double secondValue) : base(series, points, style)
        {
            List<double> xValues = new List<double>();
            List<double> yValues = new List<double>();
            ArrayExtensions.forEach<TPoint>(pointViews, point =>
            {
                double? x = point._getX();
                double? y = point._getY();
                if (x.HasValue && y.HasValue && !DoubleHelper.isNaN(x) && !DoubleHelper.isNaN(y))
                {
                    double[] xs = new double[ChartDataLoader.GetIntValue(1)];
                    xs[ChartDataLoader.GetIntValue(0)] = x.Value;
                    ArrayExtensions.Push<double>(xValues, xs);
                    double[] ys = new double[ChartDataLoader.GetIntValue(1)];
                    ys[ChartDataLoader.GetIntValue(0)] = y.Value;
                    ArrayExtensions.Push<double>(yValues, ys);
                }
            });
            // An aspect with no name leaves the shape empty instead of failing.
            string aspectName = GetLineAspectName(aspect);
            if (aspectName != null)
            {
                // The flag, first value and second value are forwarded unchanged; their meaning
                // lies in LineShape.
                LineShape shape = new LineShape(xValues, yValues, aspectName, flag, firstValue, secondValue);
                shapePoints = CreatePoints(shape.Xs, shape.Ys);
                segmentXs = shape._getSegmentXs();
                segmentYs = shape._getSegmentYs();
            }
            else
            {
                // All three lists are still created in the empty case, so readers of the shape
                // never meet null.
                shapePoints = new List<IPoint>();
                segmentXs = new List<List<double>>();
                segmentYs = new List<List<double>>();
            }
        }
    }

    /// <summary>
    /// Builds a capped area shape from the valid points and the series' outer neighbours.
    /// </summary>
    internal class CurvePoints<TPoint> : ShapeSeriesBase<ICurveSeriesView, TPoint>, ISegmentProvider, ICurveSegmentView, ISegmentsProvider, IPathMetrics, IShapePoints, IInterfaceQuery where TPoint : ICurvePointView
    {
        public CurvePoints(ICurveSeriesView series, List<TPoint> points, IStyle2 style) : base(series, points, style)
        {
            List<double> xValues = new List<double>();
            List<double> yValues = new List<double>();
            ArrayExtensions.forEach<TPoint>(pointViews, point =>
            {
                double? x = point._getX();
                double? y = point._getY();
                if (x.HasValue && y.HasValue && !DoubleHelper.isNaN(x) && !DoubleHelper.isNaN(y))
                {
                    double[] xs = new double[ChartDataLoader.GetIntValue(1)];
                    xs[ChartDataLoader.GetIntValue(0)] = x.Value;
                    ArrayExtensions.Push<double>(xValues, xs);
                    double[] ys = new double[ChartDataLoader.GetIntValue(1)];
                    ys[ChartDataLoader.GetIntValue(0)] = y.Value;
                    ArrayExtensions.Push<double>(yValues, ys);
                }
            });
            // Unlike the spline, both neighbour lookups here use the flag built from loader value
            // 0, so the two classes can ask the series for different end points.
            IPoint prePoint = CreatePoint(seriesCurve._getPrePoint(ArrayExtensions.Get<TPoint>(points, ChartDataLoader.GetIntValue(0)), ChartDataLoader.GetIntValue(0) != 0));
            IPoint nextPoint = CreatePoint(seriesCurve._getNextPoint(ArrayExtensions.Get<TPoint>(points, points.Count - ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(0) != 0));
            AreaShapeWithCap shape = new AreaShapeWithCap(xValues, yValues, prePoint, nextPoint);
            shapePoints = CreatePoints(shape.Xs, shape.Ys);
            segmentXs = shape._getSegmentXs();
            segmentYs = shape._getSegmentYs();
        }
    }

    /// <summary>
    /// Builds line segments of a named aspect through SeriesSegments, with a flag passed straight
    /// on.
    /// </summary>
    internal class AspectLinePoints<TPoint> : ShapeSeriesBase<ICurveSeriesView, TPoint>, ISegmentProvider, ICurveSegmentView, ISegmentsProvider, IPathMetrics, IShapePoints, IInterfaceQuery where TPoint : ICurvePointView
    {
        public AspectLinePoints(ICurveSeriesView series, List<TPoint> points, IStyle2 style, LineAspect aspect, bool flag) : base(series, points, style)
        {
            List<double> xValues = new List<double>();
            List<double> yValues = new List<double>();
            ArrayExtensions.forEach<TPoint>(pointViews, point =>
            {
                double? x = point._getX();
                double? y = point._getY();
                if (x.HasValue && y.HasValue && !DoubleHelper.isNaN(x) && !DoubleHelper.isNaN(y))
                {
                    double[] xs = new double[ChartDataLoader.GetIntValue(1)];
                    xs[ChartDataLoader.GetIntValue(0)] = x.Value;
                    ArrayExtensions.Push<double>(xValues, xs);
                    double[] ys = new double[ChartDataLoader.GetIntValue(1)];
                    ys[ChartDataLoader.GetIntValue(0)] = y.Value;
                    ArrayExtensions.Push<double>(yValues, ys);
                }
            });
            // As in the tension line, an unnamed aspect gives empty points and segment lists.
            string aspectName = GetLineAspectName(aspect);
            if (aspectName != null)
            {
                SeriesSegments segments = new SeriesSegments(xValues, yValues, aspectName, flag);
                shapePoints = CreatePoints(segments.Xs, segments.Ys);
                segmentXs = segments._getSegmentXs();
                segmentYs = segments._getSegmentYs();
            }
            else
            {
                shapePoints = new List<IPoint>();
                segmentXs = new List<List<double>>();
                segmentYs = new List<List<double>>();
            }
        }
    }

    /// <summary>
    /// Splits a curve series into segments wherever the stroke style changes, and lets the supplied
    /// factory create each segment.
    /// </summary>
    internal class StyledSegmentBuilder<TView, TPoint, TSegment> : CurveSeriesBase<TView, TPoint, TSegment>, ChartSegment, ICurveSeriesView, IPointsTraversal where TView : ICurveSeriesShapeView where TPoint : ICurvePointView where TSegment : ICurveSegmentView
    {
        /// <summary>
        /// Set once in the constructor and used for every segment this builder makes.
        /// </summary>
        private CurveSegmentFactory<TPoint, TSegment> segmentFactory;

        public StyledSegmentBuilder(TView view, List<TPoint> points, CurveSegmentFactory<TPoint, TSegment> factory) : base(view, points)
        {
            segmentFactory = factory;
        }

        /// <summary>
        /// Walks adjacent style pairs; on each change it closes the run from start and asks the
        /// factory for a segment in the current style, then opens the next run at index i, so
        /// neighbouring runs share a boundary point and the drawn line stays joined.
        /// </summary>
        protected override List<TSegment> BuildCurveSegments(List<TPoint> points)
        {
            List<TSegment> segments = new List<TSegment>();
            int count = points.Count;
            // Styles are read once up front so the comparisons below do not call into the points
            // again.
            List<IStyle2> styles = ArrayExtensions.Map<IStyle2, TPoint>(points, point => point._getStyle());
            int start = ChartDataLoader.GetIntValue(0);
            for (int i = ChartDataLoader.GetIntValue(1); i < count - ChartDataLoader.GetIntValue(1); i += ChartDataLoader.GetIntValue(1))
            {
                IStyle2 current = ArrayExtensions.Get<IStyle2>(styles, i);
                IStyle2 next = ArrayExtensions.Get<IStyle2>(styles, i + ChartDataLoader.GetIntValue(1));
                if (!AreStylesEqual(next, current))
                {
                    // The end bound of the slice includes the point past i, so the closed run
                    // reaches the point where the new style begins.
                    List<TPoint> part = ArrayExtensions.slice<TPoint>(points, start, i + ChartDataLoader.GetIntValue(1));
                    TSegment segment = InvokeSegmentSelector(part, current);
                    TSegment[] added = new TSegment[ChartDataLoader.GetIntValue(1)];
                    added[ChartDataLoader.GetIntValue(0)] = segment;
                    ArrayExtensions.Push<TSegment>(segments, added);
                    start = i;
                }
            }
            // Whatever follows the last style change, or the whole list if nothing changed,
            // becomes the final segment.
            List<TPoint> rest = ArrayExtensions.slice<TPoint>(points, start);
            // The final run uses the last point's style; an empty points list gives no last index
            // to read.
            IStyle2 lastStyle = ArrayExtensions.Get<IStyle2>(styles, count - ChartDataLoader.GetIntValue(1));
            TSegment last = InvokeSegmentSelector(rest, lastStyle);
            TSegment[] lastAdded = new TSegment[ChartDataLoader.GetIntValue(1)];
            lastAdded[ChartDataLoader.GetIntValue(0)] = last;
            ArrayExtensions.Push<TSegment>(segments, lastAdded);
            return segments;
        }

        /// <summary>
        /// Passes this builder along with the run, so the factory can reach the series while making
        /// the segment.
        /// </summary>
        protected TSegment InvokeSegmentSelector(List<TPoint> points, IStyle2 style)
        {
            return segmentFactory.Invoke(this, points, style);
        }

        /// <summary>
        /// Decides whether two point styles draw the same stroke; fill and other properties are
        /// ignored.
        /// </summary>
        protected virtual bool AreStylesEqual(IStyle2 a, IStyle2 b)
        {
            if (a == null && b == null)
            {
                // Two missing styles give the fixed result built from loader value 1.
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            if (a != null && b == null)
            {
                // A present style with no stroke colour, opacity, width or dash pattern matches a
                // missing one, so empty styles do not split the line.
                if (a.stroke == null && !a.strokeOpacity.HasValue && !a.strokeWidth.HasValue)
                {
                    return a.strokeDasharray == null;
                }
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            if (a == null && b != null)
            {
                if (b.stroke == null && !b.strokeOpacity.HasValue && !b.strokeWidth.HasValue)
                {
                    return b.strokeDasharray == null;
                }
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            // Stroke colour, opacity, width and dash pattern must all agree; nullable opacity and
            // width count as equal when both are null.
            if (AreStrokesEqual(a.stroke, b.stroke))
            {
                double? firstOpacity = a.strokeOpacity;
                double? secondOpacity = b.strokeOpacity;
                if (firstOpacity == secondOpacity)
                {
                    double? firstWidth = a.strokeWidth;
                    double? secondWidth = b.strokeWidth;
                    if (firstWidth == secondWidth)
                    {
                        return a.strokeDasharray == b.strokeDasharray;
                    }
                }
            }
            // Any difference on the way gives the fixed result built from loader value 0.
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        /// <summary>
        /// Compares stroke colours with equalsWith; both null gives the loader-1 result, and
        /// exactly one null gives the loader-0 result.
        /// </summary>
        protected bool AreStrokesEqual(IColor a, IColor b)
        {
            if (a == null && b == null)
            {
                return ChartDataLoader.GetIntValue(1) != 0;
            }
            if (a != null && b != null)
            {
                return a.equalsWith(b);
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }
    }

    /// <summary>
    /// Group view whose series views are always line series, whatever the index.
    /// </summary>
    internal class PointSeriesView : CartesianGroupView2<ICartesianPlotView, ILineSeriesView>
    {
        public PointSeriesView(ICartesianPlotView plot, ICartesianGroupDataModel model) : base(plot, model)
        {
        }

        protected override ILineSeriesView CreateSeriesView(ICartesianSeriesDataModel model, int index)
        {
            return new LineSeries(this, model);
        }
    }

    /// <summary>
    /// Cartesian plot for point series; many overrides defer to the base only while symbols are
    /// shown.
    /// </summary>
    internal class PointSeries<TArea> : CartesianPlotView2<TArea, ICartesianGroupView, ICartesianSeriesView, ICartesianPointView>, global::ISeriesContainer, ICartesianPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding where TArea : IPlotAreaView
    {
        public PointSeries(TArea area, ICartesianPlotDefinition definition, ICartesianPlotDataModel model) : base(area, definition, model)
        {
        }

        protected override ICartesianGroupView CreateGroupView(ICartesianGroupDataModel model, int index)
        {
            return new PointSeriesView(this, model);
        }

        /// <summary>
        /// Data labels for this plot are drawn by a DirectLabelRenderer bound to it.
        /// </summary>
        public override ILabelRenderer _getDataLabelsRender()
        {
            return new DirectLabelRenderer(this);
        }

        /// <summary>
        /// A stacked plot forces a fixed null-handling mode from the loader; other plots keep the
        /// base setting.
        /// </summary>
        public override ShowNulls _showNulls()
        {
            if (_isStack())
            {
                return (ShowNulls)ChartDataLoader.GetIntValue(1);
            }
            return base._showNulls();
        }

        /// <summary>
        /// NaN handling follows the same stacked rule as nulls, so both kinds of gap are treated
        /// alike.
        /// </summary>
        public override ShowNulls _showNaNs()
        {
            if (_isStack())
            {
                return (ShowNulls)ChartDataLoader.GetIntValue(1);
            }
            return base._showNaNs();
        }

        /// <summary>
        /// Without symbols the base scale settings are skipped entirely.
        /// </summary>
        protected override void ApplyScaleSettings()
        {
            if (showSymbol())
            {
                base.ApplyScaleSettings();
            }
        }

        /// <summary>
        /// Every series view of every group is added to the visual views before the base builds
        /// them, so the base pass already sees the series.
        /// </summary>
        protected override void BuildVisualViews(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            foreach (ICartesianGroupView group in GetGroupViews())
            {
                group._traverseCartesianSeriesView<IEventState>(new IViewVisitor<ICartesianSeriesView, IEventState>(AddVisualView), null);
            }
            base.BuildVisualViews(surface, bounds, state);
        }

        /// <summary>
        /// A category plot on a data-tick X scale uses a loader-supplied padding when the axis mode
        /// is 0 or the axes are swapped; any other case, including no X axis, falls back to the
        /// base padding.
        /// </summary>
        protected override double GetDefaultPadding()
        {
            if (_plotDataModel_ is ICategoryPlotModel)
            {
                if (_xAxisView() != null)
                {
                    if (_xAxisView()._scaleModel._scale is IDataTickScale)
                    {
                        if (GetAxisMode() == 0)
                        {
                            return ChartDataLoader.GetDoubleValue(29);
                        }
                        if (_isSwapedAxes())
                        {
                            return ChartDataLoader.GetDoubleValue(29);
                        }
                    }
                }
            }
            return base.GetDefaultPadding();
        }

        /// <summary>
        /// The outline grows only when symbols are drawn; otherwise the rectangle is returned
        /// unchanged.
        /// </summary>
        protected override IRectangle ExtendOutlineRectangle(IRectangle rectangle)
        {
            if (showSymbol())
            {
                return base.ExtendOutlineRectangle(rectangle);
            }
            return rectangle;
        }

        /// <summary>
        /// Visitor callback used by BuildVisualViews; the event state it receives is not used.
        /// </summary>
        private void AddVisualView(ICartesianSeriesView view, IEventState state)
        {
            IView[] added = new IView[ChartDataLoader.GetIntValue(1)];
            added[ChartDataLoader.GetIntValue(0)] = view;
            ArrayExtensions.Push<IView>(_visualViews, added);
        }
    }
}
