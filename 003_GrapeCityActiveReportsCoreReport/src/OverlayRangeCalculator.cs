/*
 * Computes the combined extent of an error bar overlay across all of its groups, optionally
 * counting only points inside given X and Y windows. Each group's item views are filtered, then
 * passed to the group's _range. The resulting minimum and maximum are merged into one PlotBounds.
 * Whether the Y side or the X side of the bounds is filled depends on the overlay's _isYRelated.
 * The per-call limits are kept in a RangeState object, which also caches the filter delegate.
 */
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports;
using GrapeCity.Enterprise.Data.Common;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Option;
using GrapeCity.DataVisualization.Physical;
using GrapeCity.DataVisualization.Drawing.Canvas;
using GrapeCity.DataVisualization.Chart.CommonModel;
using MESR = GrapeCity.DataVisualization.Chart.CommonModel.SerDeRules;
using System.Text.Json;
using FLSR = GrapeCity.DataVisualization.Chart.FxRule.SerDeRules;
using FE = GrapeCity.DataVisualization.Chart.FxRule.Expression;
using FT = GrapeCity.DataVisualization.Chart.FxRule.Transform;
using CSR = GrapeCity.DataVisualization.Chart.Canvas.SerDeRules;
using DP2 = GrapeCity.DataVisualization.Option.Drunk2;
using static GrapeCity.DataVisualization.Chart.CanvasTable;
using static GrapeCity.DataVisualization.Chart.Canvas.VisualClips;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using CO = GrapeCity.DataVisualization.Chart.CommonOption;
using PO = GrapeCity.DataVisualization.Physical.PhysicalOption;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class OverlayRangeCalculator : IRangeCalculator
    {
        private readonly IErrorBarOverlay overlay;
        /// <summary>
        /// lowerBound and upperBound limit the X scale value, and lowerLimit and upperLimit limit
        /// the upper Y value. Only one axis pair of the returned bounds is ever set. If no group
        /// yields a range, the bounds come back with nothing assigned.
        /// </summary>
        public IOverlayRange getOverlayRange(double ? lowerBound = default(double?), double ? upperBound = default(double?), double ? lowerLimit = default(double?), double ? upperLimit = default(double?))
        {
            PlotBounds bounds = default(PlotBounds);
            bool isYRelated = default(bool), isFirst = default(bool);
            RangeState state = new RangeState();
            state.owner = this;
            state.lowerBound = lowerBound;
            state.upperBound = upperBound;
            state.lowerLimit = lowerLimit;
            state.upperLimit = upperLimit;
            bounds = new PlotBounds();
            isYRelated = overlay._isYRelated();
            isFirst = true;
            foreach (var series in overlay._groups())
            {
                List<IErrorBarPointView> items = default(List<IErrorBarPointView>);
                List<double ? > range = default(List<double ? >);
                double ? min = default(double?), max = default(double?);
                items = series._itemViews();
                // Filtering runs only when at least one limit is given. With all four null, every
                // item view goes to _range. The delegate is created on first use and reused for
                // later groups.
                if (state.lowerBound != null || state.upperBound != null || state.lowerLimit != null || state.upperLimit != null)
                {
                    items = ArrayExtensions.filter(items, state.pointFilter ?? (state.pointFilter = state.IsPointInRange));
                }

                // A null range means the group has nothing to count, so it is skipped and does not
                // seed the bounds.
                range = series._range(items);
                if (range != null)
                {
                    min = ArrayExtensions.Get(range, 0);
                    max = ArrayExtensions.Get(range, 1);
                    // The first non-null range seeds the bounds, and later ones widen them. For
                    // example, ranges [2, 5] then [1, 4] give min 1 and max 5.
                    if (isFirst)
                    {
                        if (isYRelated)
                        {
                            bounds.minY = min;
                            bounds.maxY = max;
                        }
                        else
                        {
                            bounds.maxX = max;
                            bounds.minX = min;
                        }

                        isFirst = false;
                    }
                    else
                    {
                        if (isYRelated)
                        {
                            bounds.maxY = MathHelper.max(bounds.maxY, max);
                            bounds.minY = MathHelper.min(bounds.minY, min);
                        }
                        else
                        {
                            bounds.maxX = MathHelper.max(bounds.maxX, max);
                            bounds.minX = MathHelper.min(bounds.minX, min);
                        }
                    }
                }
            }

            return bounds;
        }

        public OverlayRangeCalculator(IErrorBarOverlay overlay)
        {
            this.overlay = overlay;
        }

        /// <summary>
        /// Both ends are inclusive, and a null limit leaves that side open. With lower 5 and upper
        /// null, 5 and 100 pass, while 4.9 fails.
        /// </summary>
        private bool IsInRange(double value, double ? lower, double ? upper)
        {
            if ((!(lower == null) && value < lower.GetValueOrDefault() & lower != null) || (!(upper == null) && value > upper.GetValueOrDefault() & upper != null))
                return false;
            return true;
        }

        /// <summary>
        /// Holds one call's limits so the filter delegate can reach them without capturing locals.
        /// The owner link gives access to IsInRange.
        /// </summary>
        sealed class RangeState
        {
            public OverlayRangeCalculator owner;
            public double ? lowerBound;
            public double ? upperBound;
            public double ? lowerLimit;
            public double ? upperLimit;
            public Func<IErrorBarPointView, bool> pointFilter;
            /// <summary>
            /// A point is rejected if its X scale value falls outside lowerBound and upperBound, or
            /// its upperY falls outside lowerLimit and upperLimit. A null X value or a null upperY
            /// skips that test. Items with no point view always pass, and the lower Y value is
            /// never tested.
            /// </summary>
            internal bool IsPointInRange(IErrorBarPointView item)
            {
                ICartesianGroupView groupView = default(ICartesianGroupView);
                double ? xValue = default(double?);
                ICartesianPointView pointView = item._pointView();
                if (pointView != null)
                {
                    groupView = pointView._getCartesianSeriesView()._getCartesianGroupView();
                    xValue = groupView._getXScaleValue(pointView);
                    if (xValue != null && !owner.IsInRange(xValue.Value, lowerBound, upperBound))
                        return false;
                    ItemView yValue = groupView._getYScaleValue(pointView);
                    double ? upperY = yValue.upperY;
                    if (upperY != null && !owner.IsInRange(upperY.Value, lowerLimit, upperLimit))
                        return false;
                }

                return true;
            }
        }
    }
}
