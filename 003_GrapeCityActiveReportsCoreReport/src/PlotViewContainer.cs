/*
 * Keeps one category axis line view per category value of a parallel plot and uses these views for
 * clipping, axis lookup and percentage scaling. _attachCoordinateSystem rebuilds axisLineViews
 * from the filtered axes and adjusts each following category's index as it goes, then applies
 * point group dimensions to the views. _getAxisView, GetClipRegion and ApplyPercentageScale all
 * read that list, so they only see axes once it has been filled. GetClipRegion spans a rectangle
 * between two axis lines and widens it by markers that cross its edge. OnPrepareLayout normalizes
 * point values per category before base layout runs.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class PlotViewContainer<T0, T1, T2, T3>
        : ParallelPlotViewBase<T0, T1, T2, T3>, IParallelAxisLookupView, IParallelPlotView, IPlotViewBase, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
        where T0 : IPlotAreaView where T1 : IParallelSeriesView where T2 : IPlotDataModel where T3 : IParallelPlotDataModel
    {
        /// <summary>
        /// Filled by _attachCoordinateSystem in category order, so a view's position in the list
        /// matches its category's position in the category values array; the second loop there
        /// depends on this.
        /// </summary>
        protected List<ICategoryAxisLineView> axisLineViews;

        public PlotViewContainer(T0 plotArea, T2 plotData, T3 parallelData) : base(plotArea, plotData, parallelData)
        {
            // Starting with an empty list means readers never meet a null list before
            // _attachCoordinateSystem replaces it.
            axisLineViews = new List<ICategoryAxisLineView>();
        }

        protected override IRegion GetClipRegion()
        {
            IRectangle clipRectangle = null;
            List<ICategoryAxisLineView> axisViews = axisLineViews;
            // One end rectangle comes from a fixed position at the start and the other is counted
            // back from the end. Either is null when the list is not long enough for its position,
            // and then no clip region is built.
            IRectangle firstRectangle = axisViews.Count > ChartDataLoader.GetIntValue(0)
                ? ArrayExtensions.Get<ICategoryAxisLineView>(axisViews, ChartDataLoader.GetIntValue(0))._getAxisLineRectangle()
                : null;
            IRectangle lastRectangle = axisViews.Count > ChartDataLoader.GetIntValue(1)
                ? ArrayExtensions.Get<ICategoryAxisLineView>(axisViews, axisViews.Count - ChartDataLoader.GetIntValue(1))._getAxisLineRectangle()
                : null;

            T2 plotData;
            if (!(firstRectangle is null))
            {
                if (!(lastRectangle is null))
                {
                    plotData = _plotDefinition_;
                    // With swapAxes the span keeps the first line's left and width and grows down
                    // to the last line's bottom; otherwise it keeps top and height and grows to
                    // the last line's right edge. For example, a first line at Left 10 and a last
                    // line with right 110 give a width of 100.
                    if (plotData._plotConfigOption.swapAxes)
                    {
                        clipRectangle = new Rectangle(firstRectangle.Left, firstRectangle.Top, firstRectangle.width, lastRectangle.bottom - firstRectangle.Top);
                    }
                    else
                    {
                        clipRectangle = new Rectangle(firstRectangle.Left, firstRectangle.Top, lastRectangle.right - firstRectangle.Left, firstRectangle.height);
                    }
                }
            }

            if (!(clipRectangle is null))
            {
                plotData = _plotDefinition_;
                // In the clipping mode that equals GetIntValue(3), the plain axis span is returned
                // at once, with no point or marker checks.
                if ((int)plotData._plotConfigOption.clippingMode == ChartDataLoader.GetIntValue(3))
                {
                    return RegionBuilder.defaultRegionBuilder.buildRectangleRegion(new double?(clipRectangle.Left), new double?(clipRectangle.Top), new double?(clipRectangle.width), new double?(clipRectangle.height));
                }

                // hasPointOutside records whether any point location falls outside clipRectangle.
                // union starts as the axis span and only ever grows, and the edge values are read
                // once for the point tests.
                bool hasPointOutside = ChartDataLoader.GetIntValue(0) != 0;
                plotData = _plotDefinition_;
                // symbols may be unset, and _toNonNullBoolean turns that into the given fallback.
                bool showSymbols = EnumHelpers._toNonNullBoolean(plotData._plotConfigOption.symbols, ChartDataLoader.GetIntValue(0) != 0);
                IRectangle union = clipRectangle;
                double left = clipRectangle.Left;
                double top = clipRectangle.Top;
                double right = clipRectangle.right;
                double bottom = clipRectangle.bottom;

                foreach (T1 seriesView in parallelSeriesViews)
                {
                    IParallelPointView[] pointViews = seriesView._getParallelPointViews();
                    for (int index = ChartDataLoader.GetIntValue(0); index < pointViews.Length; index += ChartDataLoader.GetIntValue(1))
                    {
                        IParallelPointView pointView = pointViews[index];
                        if (!hasPointOutside)
                        {
                            IPoint location = pointView._getLocation();
                            if (!(location is null))
                            {
                                // The bounds are inclusive, so a point lying exactly on an edge
                                // counts as inside. Once a point outside has been found, this test
                                // is skipped.
                                if (!(left <= location.X) || !(location.X <= right) || !(top <= location.Y) || !(location.Y <= bottom))
                                {
                                    hasPointOutside = ChartDataLoader.GetIntValue(1) != 0;
                                }
                            }
                        }

                        if (showSymbols)
                        {
                            if (pointView is IMarkerView)
                            {
                                IRectangle markerRectangle = ((IMarkerView)pointView)._getRectangle();
                                // A marker fully inside adds nothing, and a marker wholly outside
                                // is ignored. Only a marker that crosses the clip edge widens
                                // union to take it in.
                                if (!ContainsRectangle(clipRectangle, markerRectangle))
                                {
                                    if (markerRectangle.intersectsWith(clipRectangle))
                                    {
                                        IRectangle[] rectangles = new IRectangle[ChartDataLoader.GetIntValue(3)];
                                        rectangles[ChartDataLoader.GetIntValue(0)] = union;
                                        rectangles[ChartDataLoader.GetIntValue(1)] = markerRectangle;
                                        // union is replaced by the union of itself and the marker
                                        // rectangle, so it can only grow.
                                        union = RectangleUtil._unionOfRectangles(rectangles);
                                    }
                                }
                            }
                        }
                    }

                    // After each series, the loop ends once a point outside is known and
                    // showSymbols maps to GetIntValue(0). In the other cases every series is
                    // scanned, so markers can still widen union.
                    if ((showSymbols ? 1 : 0) == ChartDataLoader.GetIntValue(0) & hasPointOutside)
                    {
                        break;
                    }
                }

                // If no point lies outside the span, nothing needs clipping and null is returned,
                // even when markers widened union.
                if (!hasPointOutside)
                {
                    return null;
                }

                // Otherwise the clip is union: the axis span plus any markers that cross its edge.
                return RegionBuilder.defaultRegionBuilder.buildRectangleRegion(new double?(union.Left), new double?(union.Top), new double?(union.width), new double?(union.height));
            }

            return null;
        }

        /// <summary>
        /// Tests inner's left and right against outer's horizontal range and its top and bottom
        /// against outer's vertical range, with inclusive bounds. Each failed test returns early,
        /// so the final result comes from the bottom test only when all the others pass.
        /// </summary>
        private bool ContainsRectangle(IRectangle outer, IRectangle inner)
        {
            double left = inner.Left;
            double right = inner.right;
            double top = inner.Top;
            double bottom = inner.bottom;
            double outerLeft = outer.Left;
            double outerTop = outer.Top;
            double outerRight = outer.right;
            double outerBottom = outer.bottom;

            if (!(outerLeft <= left))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (!(left <= outerRight))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (!(outerLeft <= right))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (!(right <= outerRight))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (!(outerTop <= top))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (!(top <= outerBottom))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (!(outerTop <= bottom))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            return (!(bottom <= outerBottom) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
        }

        /// <summary>
        /// A linear search that matches by category index, not by reference. It returns the first
        /// line view whose category index equals the argument's, or null when none does, which
        /// includes the case where no axes have been attached yet.
        /// </summary>
        public ICategoryAxisLineView _getAxisView(ICategoryValue categoryValue)
        {
            foreach (ICategoryAxisLineView axisView in axisLineViews)
            {
                ICategoryValue axisValue = axisView._getCategoryValue();
                if (categoryValue._getIndex() == axisValue._getIndex())
                {
                    return axisView;
                }
            }

            return null;
        }

        protected override void _attachCoordinateSystem(List<IAxis2> axes)
        {
            // The list is rebuilt on each attach, so views from an earlier coordinate system do
            // not carry over.
            axisLineViews = new List<ICategoryAxisLineView>();
            // Keeps only axes whose type equals GetIntValue(1) and whose plot count exceeds
            // GetIntValue(0). The filtered list is then matched to categories by position.
            axes = ArrayExtensions.filter<IAxis2>(axes,
                candidate => (int)candidate.type == ChartDataLoader.GetIntValue(1) && candidate.plots.Count > ChartDataLoader.GetIntValue(0));

            ICoordinateSystemView coordinateSystemView = _coordinateSystemView();
            // Without an axis container no views can be attached, and axisLineViews stays empty.
            if (!(coordinateSystemView is IAxisContainerView))
            {
                return;
            }

            IAxisContainerView container = coordinateSystemView as IAxisContainerView;
            T3 plotData = _plotDataModel_;
            ICategoryValue[] categoryValues = plotData._getCategoryValues();
            int count = categoryValues.Length;

            for (int index = ChartDataLoader.GetIntValue(0); index < count; index += ChartDataLoader.GetIntValue(1))
            {
                ICategoryValue categoryValue = ArrayExtensions.Get<ICategoryValue>(categoryValues, index);
                // Categories past the end of the filtered axes are passed a null axis.
                IAxis2 axis = index < axes.Count ? ArrayExtensions.Get<IAxis2>(axes, index) : null;
                ICategoryAxisView axisView = container._attachAxisView(axis, (IPlotDefinition2)_plotDefinition_, categoryValue);
                // Every attached view must be a line view; any other kind stops the attach with
                // ChartTypeException, leaving the views pushed so far in the list.
                if (!(axisView is ICategoryAxisLineView))
                {
                    throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
                }

                ArrayExtensions.Push<ICategoryAxisLineView>(axisLineViews, new ICategoryAxisLineView[] { (ICategoryAxisLineView)axisView });

                // The index of the category just attached is the base for the next category's new
                // index.
                ICategoryValue currentValue = axisView._getCategoryValue();
                int nextIndex = index + ChartDataLoader.GetIntValue(1);
                if (nextIndex >= count)
                {
                    continue;
                }

                ICategoryValue nextValue = ArrayExtensions.Get<ICategoryValue>(categoryValues, nextIndex);
                ICategoryAxisView nextAxisView = null;
                // This looks ahead, starting two places on, for the first axis that has plots and
                // an attached view matched by its definition option. That view's index bounds the
                // next category's new index through MathHelper.smaller.
                for (int searchIndex = nextIndex + ChartDataLoader.GetIntValue(1); searchIndex < count; searchIndex += ChartDataLoader.GetIntValue(1))
                {
                    IAxis2 searchAxis = searchIndex < axes.Count ? ArrayExtensions.Get<IAxis2>(axes, searchIndex) : null;
                    if (searchAxis != null && searchAxis.plots.Count > ChartDataLoader.GetIntValue(0))
                    {
                        List<ICategoryAxisView> matches = new List<ICategoryAxisView>();
                        container._traverseAxisView<IEventState>(new IViewVisitor<ICategoryAxisView, IEventState>((view, eventState) =>
                        {
                            // Views are matched by reference identity between their definition
                            // option and searchAxis.
                            if ((object)view._getDefinition()._option == (object)searchAxis)
                            {
                                ArrayExtensions.Push<ICategoryAxisView>(matches, new ICategoryAxisView[] { view });
                            }
                        }), null);

                        // When no view matches, the search moves on to the next candidate axis.
                        if (matches.Count <= ChartDataLoader.GetIntValue(0))
                        {
                            continue;
                        }

                        nextAxisView = ArrayExtensions.Get<ICategoryAxisView>(matches, ChartDataLoader.GetIntValue(0));
                        break;
                    }
                }

                if (nextAxisView != null)
                {
                    // The next index becomes the smaller of one step past the current index and
                    // one step before the later matched view's index. This way it does not run
                    // into that later axis's slot.
                    nextValue._updateIndex((int)MathHelper.smaller(currentValue._getIndex() + ChartDataLoader.GetIntValue(1), nextAxisView._getCategoryValue()._getIndex() - ChartDataLoader.GetIntValue(1)));
                }
                else
                {
                    // With no later match, the next category simply follows the current one by one
                    // step.
                    nextValue._updateIndex(currentValue._getIndex() + ChartDataLoader.GetIntValue(1));
                }
            }

            // This second pass runs only after every view exists. It indexes axisLineViews by
            // category position, which relies on exactly one view having been pushed per category.
            // Categories without a point group keep their view unchanged.
            for (int index = ChartDataLoader.GetIntValue(0); index < count; index += ChartDataLoader.GetIntValue(1))
            {
                ICategoryAxisLineView lineView = ArrayExtensions.Get<ICategoryAxisLineView>(axisLineViews, index);
                IDimension dimension = FindPointGroup(ArrayExtensions.Get<ICategoryValue>(categoryValues, index));
                if (dimension != null)
                {
                    lineView._applyDimension(dimension);
                }
            }
        }

        protected override void OnPrepareLayout()
        {
            // Percentages are applied before base layout, so the layout sees values that are
            // already normalized.
            ApplyPercentageScale();
            base.OnPrepareLayout();
        }

        protected void ApplyPercentageScale()
        {
            // Each axis is normalized on its own category's points, independently of the other
            // axes.
            foreach (ICategoryAxisLineView axisView in axisLineViews)
            {
                IAxis2 option = axisView._getDefinition()._option;
                System.Nullable<bool> percentage = option.percentage;
                bool normalize = ChartDataLoader.GetIntValue(0) != 0;
                // normalize holds only when percentage is set and true, a scale is present, and
                // the scale type (its default when unset) equals GetIntValue(1).
                if (percentage.HasValue)
                {
                    percentage = option.percentage;
                    if (percentage.Value && option.scale != null)
                    {
                        System.Nullable<GrapeCity.DataVisualization.Options.ValueScaleType> scaleType = option.scale.type;
                        normalize = (int)scaleType.GetValueOrDefault() == ChartDataLoader.GetIntValue(1);
                    }
                }

                if (normalize)
                {
                    ICategoryValue categoryValue = axisView._getCategoryValue();
                    List<IParallelPointDataModel> points = GetPointsAtCategory(_plotDataModel_, categoryValue);
                    NormalizeToPercentages(points);
                }
            }
        }

        /// <summary>
        /// Divides each non-null value by a total made from GetDoubleValue(0) plus the absolute
        /// values of all non-null values; null values are skipped in both passes. For values 3 and
        /// -1, the absolute values add 4, so with a starting total of 0 the results are 0.75 and
        /// -0.25, and each sign is kept.
        /// </summary>
        protected void NormalizeToPercentages(List<IParallelPointDataModel> points)
        {
            double total = ChartDataLoader.GetDoubleValue(0);
            foreach (IParallelPointDataModel point in points)
            {
                double? value = point._getValue()._value();
                if (value.HasValue)
                {
                    total += MathHelper.abs(value);
                }
            }

            // A total equal to the starting value leaves every point unchanged, so an empty or
            // all-null point list is not touched.
            if (total != ChartDataLoader.GetDoubleValue(0))
            {
                foreach (IParallelPointDataModel point in points)
                {
                    IDimensionValue dimensionValue = point._getValue();
                    if (dimensionValue._value().HasValue)
                    {
                        dimensionValue._updatevalue(new double?(dimensionValue._value().Value / total));
                    }
                }
            }
        }

        /// <summary>
        /// Collects, in series order, the points of every series whose category index equals the
        /// given one. The result may be empty.
        /// </summary>
        private List<IParallelPointDataModel> GetPointsAtCategory(IParallelPlotDataModel plotData, ICategoryValue categoryValue)
        {
            List<IParallelPointDataModel> result = new List<IParallelPointDataModel>();
            IParallelSeriesDataModel[] seriesList = plotData._getSeriesList();
            for (int index = ChartDataLoader.GetIntValue(0); index < seriesList.Length; index += ChartDataLoader.GetIntValue(1))
            {
                foreach (IParallelPointDataModel point in seriesList[index]._getParallelPoints())
                {
                    if (point._getCategoryValue()._getIndex() == categoryValue._getIndex())
                    {
                        ArrayExtensions.Push<IParallelPointDataModel>(result, new IParallelPointDataModel[] { point });
                    }
                }
            }

            return result;
        }
    }
}
