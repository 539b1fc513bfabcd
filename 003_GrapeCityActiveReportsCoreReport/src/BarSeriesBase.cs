/*
 * Supplies the per-point behaviour shared by bar-style chart points: choosing a normal or
 * alternate marker style, building hit trackers, hit testing, and working out the x and y extents
 * that place each bar in its cluster. Both the style choice and the tracker geometry branch on
 * _isAlternate, which compares the point's displayed value with its previous stacked value or the
 * plot baseline. _getXDomainValues reads cluster settings from the series and plot views to shift
 * a bar within its category slot. _getYDomainValues spans from the previous value or baseline up
 * to the displayed value. RenderContent applies styles and flushes the elements collection between
 * a begin and restore transform pair.
 */
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.DataVisualization.Resources;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.ChartExpression;
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract partial class BarSeriesBase<TPointModel> : CartesianPointViewBase<ICartesianSeriesView, TPointModel>, IDrawable, IStackPointView, ICartesianPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IRectangleView, IBoundingBox, ISeriesElement, ITokenValueResolver, IIdentifierResolver, IDefaultFormatProvider where TPointModel : ICartesianPointDataModel
    {
        /// <summary>
        /// Holds the drawable pieces of this point; queryInterface hands it out for one interface
        /// name, _hitTest checks it before the bounding rectangle, and RenderContent flushes it to
        /// the surface.
        /// </summary>
        private readonly ElementCollection elements;
        /// <summary>
        /// Answers one interface name with the elements collection itself; every other name goes to
        /// the base lookup so inherited interfaces still resolve.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == TextResources.DecodeText("", 58605))
            {
                return elements;
            }
            return base.queryInterface(name);
        }

        /// <summary>
        /// Compares the displayed value with a reference: the previous stacked value if there is
        /// one, otherwise the bar plot's baseline. Only when the value is strictly below the
        /// reference does the result come from ChartDataLoader index 1; a missing tuple, a null
        /// value, a null reference or an equal or higher value all take index 0. Example: value 3
        /// with previous 5 takes index 1, while value 7 with no previous and baseline 0 takes index
        /// 0.
        /// </summary>
        public bool _isAlternate()
        {
            var @this = _getPlotView() as IBarSeriesView;
            var tuple = _getDisplayValue();
            if (tuple != null)
            {
                double? value = tuple.value;
                double? previous = tuple.previous;
                if (value != null)
                {
                    if (previous != null)
                    {
                        if (value < previous)
                        {
                            return ChartDataLoader.GetIntValue(1) != 0;
                        }
                        return ChartDataLoader.GetIntValue(0) != 0;
                    }
                    // Reached only when there is no previous value; a null baseline makes the
                    // lifted comparison below false, so that case also takes index 0.
                    previous = @this._getBaseLineValue();
                    if (value != null)
                    {
                        if (value < previous)
                        {
                            return ChartDataLoader.GetIntValue(1) != 0;
                        }
                        return ChartDataLoader.GetIntValue(0) != 0;
                    }
                    return ChartDataLoader.GetIntValue(0) != 0;
                }
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        /// <summary>
        /// The alternate style is used only when it is configured and _isAlternate holds; in every
        /// other case the plot's default style is returned.
        /// </summary>
        private IMarkerStyle GetMarkerStyle()
        {
            if (GetPlotDefinition()._plotConfigOption.altStyle != null)
            {
                if (_isAlternate())
                {
                    return GetPlotDefinition()._plotConfigOption.altStyle;
                }
            }
            return GetPlotDefinition()._plotConfigOption.style;
        }

        protected override ChartSeriesStyle CreateDataPointStyleOption()
        {
            // Starts from the marker style picked for this point, then merges the series-level
            // style into it, so series settings are layered over the plot configuration.
            var styleModel = new ChartSeriesStyle(GetMarkerStyle());
            var seriesModel = _getCartesianSeriesView()._getCartesianSeriesDataModel();
            StyleOptionMerger._mergeToInternalDataPointStyleOption(styleModel, seriesModel._seriesStyle());
            return styleModel;
        }

        public virtual void Draw(IRenderSurface surface, IRenderState state)
        {
        }

        public virtual bool _contains(IPoint point)
        {
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        /// <summary>
        /// Calls BuildTrackers once per configured tracker and appends each non-empty result in
        /// configuration order; null or empty results are skipped.
        /// </summary>
        public override List<IHitTracker> _tracker()
        {
            var result = new List<IHitTracker>();
            foreach (var tracker_config in GetPlotDefinition()._plotConfigOption.trackers)
            {
                var hitareas = BuildTrackers(tracker_config);
                if (hitareas != null && hitareas.Count > ChartDataLoader.GetIntValue(0))
                {
                    hitareas.ForEach(c => ArrayExtensions.Push(result, new[] { c }));
                }
            }
            return result;
        }

        /// <summary>
        /// For type 0 trackers on an x axis that can measure labels, builds lines spanning the
        /// whole plot rectangle at one edge of the bar, one line for value points and two for range
        /// points. Any other tracker type, axis or point model falls through to the base tracker.
        /// </summary>
        protected virtual List<IHitTracker> BuildTrackers(ITracker tracker)
        {
            var rect = _getRectangle();
            if (tracker.type == 0)
            {
                var xAxisView = GetCartesianGroupView()._xAxisView();
                if (xAxisView is IAxisLabelMeasure)
                {
                    var @this = (IAxisLabelMeasure)xAxisView;
                    var plotView = model;
                    if (plotView is IValueDataPointModel)
                    {
                        double x;
                        // Non-alternate value bars mark their far edge: the right edge as a
                        // vertical line when axes are swapped, otherwise the top edge as a
                        // horizontal line. The bar's own rectangle serves as the hit area.
                        if (!_isAlternate())
                        {
                            var from = new Point2D(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                            var to = new Point2D(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                            if (IsSwappedAxes())
                            {
                                var left = rect.right;
                                from = new Point2D(left, @this._plotRect().Top);
                                to = new Point2D(left, @this._plotRect().bottom);
                            }
                            else
                            {
                                x = rect.Top;
                                from = new Point2D(@this._plotRect().Left, x);
                                to = new Point2D(@this._plotRect().right, x);
                            }
                            return new List<IHitTracker>() { new LineShape2(tracker, from, to, rect) };
                        }
                        // Alternate bars, those below their reference, mark the opposite edge: the
                        // left edge with swapped axes, otherwise the bottom.
                        if (_isAlternate())
                        {
                            var from = new Point2D(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                            var to = new Point2D(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                            if (IsSwappedAxes())
                            {
                                var left = rect.Left;
                                from = new Point2D(left, @this._plotRect().Top);
                                to = new Point2D(left, @this._plotRect().bottom);
                            }
                            else
                            {
                                var bottom = rect.bottom;
                                from = new Point2D(@this._plotRect().Left, bottom);
                                to = new Point2D(@this._plotRect().right, bottom);
                            }
                            return new List<IHitTracker>() { new LineShape2(tracker, from, to, rect) };
                        }
                        var origin = new Point2D(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                        var destination = new Point2D(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                        if (IsSwappedAxes())
                        {
                            var right = rect.right;
                            origin = new Point2D(right, @this._plotRect().Top);
                            destination = new Point2D(right, @this._plotRect().bottom);
                        }
                        else
                        {
                            var top = rect.Top;
                            origin = new Point2D(@this._plotRect().Left, top);
                            destination = new Point2D(@this._plotRect().right, top);
                        }
                        return new List<IHitTracker>() { new LineShape2(tracker, origin, destination, rect) };
                    }
                    else if (plotView is IRangeDataPointModel)
                    {
                        var origin = new Point2D(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                        var destination = new Point2D(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                        IRectangle secondHitArea = null;
                        IRectangle firstHitArea = null;
                        if (IsSwappedAxes())
                        {
                            // With swapped axes, the first hit area is a thin strip offset from
                            // the left edge and paired with the line at the right edge, and the
                            // second is a strip at the left edge paired with the line at the left
                            // edge.
                            firstHitArea = new Rectangle(rect.Left + rect.width / ChartDataLoader.GetDoubleValue(16), rect.Top, rect.width / ChartDataLoader.GetDoubleValue(16), rect.height);
                            secondHitArea = new Rectangle(rect.Left, rect.Top, rect.width / ChartDataLoader.GetDoubleValue(16), rect.height);
                            var top = @this._plotRect().Top;
                            var bottom = @this._plotRect().bottom;
                            double y = rect.Left;
                            origin = new Point2D(rect.right, @this._plotRect().Top);
                            destination = new Point2D(rect.right, @this._plotRect().bottom);
                            var reversedOrigin = new Point2D(y, top);
                            var reversedDestination = new Point2D(y, bottom);
                            return new List<IHitTracker>() { new LineShape2(tracker, origin, destination, firstHitArea), new LineShape2(tracker, reversedOrigin, reversedDestination, secondHitArea) };
                        }
                        else
                        {
                            // Without swapping, both strips are full width and stacked at the top;
                            // the first pairs with the line at the top edge, the second with the
                            // line at the bottom edge.
                            firstHitArea = new Rectangle(rect.Left, rect.Top, rect.width, rect.height / ChartDataLoader.GetDoubleValue(16));
                            secondHitArea = new Rectangle(rect.Left, rect.Top + rect.height / ChartDataLoader.GetDoubleValue(16), rect.width, rect.height / ChartDataLoader.GetDoubleValue(16));
                            double x = rect.Top;
                            double y = rect.bottom;
                            origin = new Point2D(@this._plotRect().Left, x);
                            destination = new Point2D(@this._plotRect().right, x);
                            var reversedOrigin = new Point2D(@this._plotRect().Left, y);
                            var reversedDestination = new Point2D(@this._plotRect().right, y);
                            return new List<IHitTracker>() { new LineShape2(tracker, origin, destination, firstHitArea), new LineShape2(tracker, reversedOrigin, reversedDestination, secondHitArea) };
                        }
                    }
                }
            }
            // Fallback when no type 0 geometry applied; returns a single base tracker, or null
            // when the base creates none.
            if (base.CreateTracker(tracker) != null)
            {
                return new List<IHitTracker>() { base.CreateTracker(tracker) };
            }
            return null;
        }
        /// <summary>
        /// Only answers for the z level being probed. The elements collection is tested first;
        /// failing that, the bar's bounding rectangle is tested, except for funnel points, which
        /// rely on their elements alone. A hit is returned only when there is no filter or the
        /// filter's predicate accepts it.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint location, int zIndex, IPredicate<PlotElementInfo> filter)
        {
            if (_zLevel != zIndex)
            {
                return null;
            }
            if (elements.contains(location))
            {
                var result = new PlotElementInfo(location, this, this, (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(19), null);
                if (filter != null && (filter == null || !filter.predicate(result)))
                {
                    return null;
                }
                return result;
            }
            else
            {
                if (this is IFunnelPointView)
                {
                    return null;
                }
                var bounds = _getRectangle();
                if (bounds != null && bounds.contains(location))
                {
                    var result = new PlotElementInfo(location, this, this, (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(19), null);
                    if (filter != null && (filter == null || !filter.predicate(result)))
                    {
                        return null;
                    }
                    return result;
                }
            }
            return null;
        }

        public bool _cutOff()
        {
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        /// <summary>
        /// Bar width taken from the bar plot view; _getXDomainValues uses it when the plot gives no
        /// usable cluster width.
        /// </summary>
        protected virtual double GetBarWidth()
        {
            return (_getPlotView() as IBarSeriesView)._barWidth();
        }

        /// <summary>
        /// Computes the horizontal span of this bar: the category position on the x scale plus an
        /// offset for the bar's index in its cluster, widened on each side by a share of the
        /// single-bar width, scaled further by baseline when one is passed.
        /// </summary>
        public virtual IScaleRange _getXDomainValues(double? baseline = null)
        {
            var cartesianSeriesModel = _getCartesianSeriesView()._getCartesianSeriesDataModel();
            var position = GetCartesianGroupView()._getXScaleValue(this);
            IScaleRange result = new AxisMinMax(ChartDataLoader.GetDoubleValue(2), ChartDataLoader.GetDoubleValue(2));
            var plotview = GetCartesianGroupView()._getCartesianPlotView() as IBarSeriesView;
            var view = _getCartesianSeriesView() as BarSeriesView;
            var cluster = view._getCluster();
            var temp = ClusterGroupTracker._barExtension(plotview._cartesianCoordinateSystemView());
            var clusterWidth = plotview.__getClusterWidth(cartesianSeriesModel);
            // A NaN or missing cluster width falls back to the bar width, so width_ can still be
            // computed.
            if (DoubleHelper.isNaN(clusterWidth) || clusterWidth.HasValue == false)
            {
                clusterWidth = GetBarWidth();
            }
            var width_ = plotview._getWidth(temp._clusterCount(cluster), clusterWidth.Value);
            if (width_.HasValue == false)
            {
                return result;
            }
            var index = view._getBarIndexInCluster();
            double offset = ChartDataLoader.GetDoubleValue(0);
            double? minDistance = plotview._minDistanceInDimensionValues();
            double clusterCount = temp._clusterCount(cluster);
            // The offset is only computed for clusters holding more than one bar; otherwise it
            // stays at its starting value.
            if (clusterCount > ChartDataLoader.GetDoubleValue(1))
            {
                if (minDistance.HasValue == false)
                {
                    minDistance = ChartDataLoader.GetIntValue(1);
                }
                // totalGap is what the cluster leaves after its bars: at minimum distance 1 and
                // cluster width 0.8, three bars of width 0.2 leave 0.8 - 0.6 = 0.2, which gap
                // spreads over the spaces between bars.
                double totalGap = (minDistance.Value * clusterWidth.Value) - (width_.Value * clusterCount);
                double gap = totalGap / (clusterCount - ChartDataLoader.GetDoubleValue(1));
                var margin = (width_.Value - (minDistance.Value * clusterWidth.Value)) * ChartDataLoader.GetDoubleValue(29);
                var data = width_.Value + gap;
                // Each later bar moves right by one bar width plus one gap per index step,
                // starting from margin.
                var converted = data * index;
                offset = margin + converted;
            }
            // A missing x position on a log scale returns the initial range; on other scales the
            // code continues and the nullable arithmetic below yields null bounds.
            if (position.HasValue == false)
            {
                if (GetCartesianGroupView()._xAxisView()._scaleModel._scale is ILogScale)
                {
                    return result;
                }
            }
            if (baseline.HasValue == false)
            {
                result.MinValue = position + offset - width_ * ChartDataLoader.GetDoubleValue(29);
                result.MaxValue = position + offset + width_ * ChartDataLoader.GetDoubleValue(29);
                return result;
            }

            result.MinValue = position + offset - width_ * baseline * ChartDataLoader.GetDoubleValue(29);
            result.MaxValue = position + offset + width_ * baseline * ChartDataLoader.GetDoubleValue(29);
            return result;
        }

        /// <summary>
        /// Exact nullable equality between the lower y bound and the baseline, so the answer
        /// depends on _getYDomainValues having used the same baseline.
        /// </summary>
        public virtual bool _isBaseLinePoint()
        {
            var yDomainValues = _getYDomainValues();
            var baseAxis = GetCartesianPlotView();
            return yDomainValues.MinValue == baseAxis._getBaseLineValue() ? ChartDataLoader.GetIntValue(1) != 0 : ChartDataLoader.GetIntValue(0) != 0;
        }

        /// <summary>
        /// The span runs from the previous stacked value, or from the baseline when previous is
        /// null or NaN, up to the displayed value; with no display tuple both bounds stay null.
        /// Example: previous 4 and value 9 give 4 to 9, while no previous with baseline 0 and value
        /// 9 give 0 to 9.
        /// </summary>
        public virtual IScaleRange _getYDomainValues()
        {
            double? max = null;
            double? min = null;
            var cartesian = GetCartesianGroupView()._getCartesianPlotView();
            var current = _getDisplayValue();
            if (current != null)
            {
                max = current.value;

                if (current.previous == null || DoubleHelper.isNaN(current.previous))
                {
                    min = cartesian._getBaseLineValue();
                }
                else
                {
                    var temp = current.previous;
                    min = temp;
                }
            }
            return new AxisMinMax(min, max);
        }

        /// <summary>
        /// Clears any earlier style, computes the style for this render state, applies it, and only
        /// then applies the external style. After that the elements are flushed, and
        /// restoreTransform closes the beginTransform opened first.
        /// </summary>
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            surface.beginTransform();
            StyleBuilder._clearStyle(surface);
            IStyle2 style = _calculateStyle(state);
            StyleBuilder._applyStyle(surface, style);
            ApplyExternalStyle(surface);
            elements._flush(surface, state);
            surface.restoreTransform();
        }

        /// <summary>
        /// Returns a fixed lookup result that ignores the point's state, so every bar point reports
        /// the same answer.
        /// </summary>
        public override bool showSymbol()
        {
            return ChartDataLoader.GetIntValue(0) != 0;
        }
    }
}
