/*
 * Builds a smoothed outline for one area piece. Each valid located point is gathered into parallel
 * x and y lists, and the neighbouring pre and next points are added at the ends unless they repeat
 * the end points. The lists go to a SplineCurve together with guide points that the series area
 * reports beside the first and last location. ToPoint turns those reported positions into plain
 * points and returns null for any that lack a usable coordinate.
 */
using GrapeCity.ActiveReports;
using GrapeCity.ActiveReports.Core.ReportItems.Chart_;
using GrapeCity.ActiveReports.Core.ReportItems.Chart_.I;
using GrapeCity.Data.Preservation;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Chart.Annotations;
using GrapeCity.DataVisualization.Chart.Axes;
using GrapeCity.DataVisualization.Chart.Composers;
using GrapeCity.DataVisualization.Chart.Composers.Common;
using GrapeCity.DataVisualization.Chart.Configure;
using GrapeCity.DataVisualization.Chart.Data;
using GrapeCity.DataVisualization.Chart.Data.Aggregations;
using GrapeCity.DataVisualization.Chart.Data.Sorting;
using GrapeCity.DataVisualization.Chart.Format.Serializers;
using GrapeCity.DataVisualization.Chart.Infrastructures.Treemap;
using GrapeCity.DataVisualization.Chart.LabelPlacement;
using GrapeCity.DataVisualization.Chart.Serializations;
using GrapeCity.DataVisualization.Chart.Themes;
using GrapeCity.DataVisualization.Mapping.Projection;
using GrapeCity.DataVisualization.Toolkit;
using GrapeCity.Enterprise.Data.BigData.FieldExpression;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Has no fields, so each call depends only on its arguments.
    /// </summary>
    internal class AreaShapeBuilder : IAreaShapeLineBuilder
    {
        public ISegmentsProvider _buildAreaShapeSegmentedLine<TLocation>(IAreaPieceView area, List<TLocation> locations, IPoint prePoint, IPoint nextPoint) where TLocation : IPosition
        {
            // At or below the loaded threshold the result is an empty PolylineSegments rather than
            // a spline, so every path returns a new provider and never null.
            if (locations.Count <= ChartDataLoader.GetIntValue(0))
            {
                return new PolylineSegments(new List<List<double>>(), new List<List<double>>());
            }
            List<double> xs = new List<double>();
            List<double> ys = new List<double>();
            // A location missing x or y, or with a NaN in either, is dropped as a whole pair,
            // which keeps xs and ys the same length and aligned by index.
            locations.ForEach(delegate (TLocation loc)
            {
                double? x = loc._getX(), y = loc._getY();
                if ((x != null) && (y != null) && (!DoubleHelper.isNaN(x)) && (!DoubleHelper.isNaN(y)))
                {
                    ArrayExtensions.Push<double>(xs, new double[] { (double)x.Value });
                    ArrayExtensions.Push<double>(ys, new double[] { (double)y.Value });
                }
            });
            // num is taken before any bracketing point is added, so both tests below see only the
            // count of valid locations.
            double num = MathHelper.smaller((double)xs.Count, (double)ys.Count);
            // prePoint is put in front when there are too few valid points to compare with, or
            // when it differs from the first one in x or y. For example, a prePoint of (1,5)
            // against a first point of (2,5) is inserted, while (2,5) adds nothing, so the join is
            // not doubled.
            if ((prePoint != null) && (num <= ChartDataLoader.GetDoubleValue(0) || num > ChartDataLoader.GetDoubleValue(0) && (prePoint.X != ArrayExtensions.Get<double>(xs, ChartDataLoader.GetIntValue(0)) || prePoint.Y != ArrayExtensions.Get<double>(ys, ChartDataLoader.GetIntValue(0)))))
            {
                ArrayExtensions.unshift<double>(xs, new double[] { prePoint.X });
                ArrayExtensions.unshift<double>(ys, new double[] { prePoint.Y });
            }
            // The far end follows the same rule: nextPoint is appended unless it equals the
            // current last entry.
            if (nextPoint != null && (num <= ChartDataLoader.GetDoubleValue(0) || (num > ChartDataLoader.GetDoubleValue(0) && (nextPoint.X != ArrayExtensions.Get<double>(xs, xs.Count - ChartDataLoader.GetIntValue(1)) || nextPoint.Y != ArrayExtensions.Get<double>(ys, ys.Count - ChartDataLoader.GetIntValue(1))))))
            {
                ArrayExtensions.Push<double>(xs, new double[] { nextPoint.X });
                ArrayExtensions.Push<double>(ys, new double[] { nextPoint.Y });
            }
            IPoint pg = null, ng = null;
            // This uses the same comparison as the early return, then asks the series area for the
            // positions beside the first and last original locations, passing GetIntValue(1) != 0
            // as the flag.
            if (locations.Count > ChartDataLoader.GetIntValue(0))
            {
                pg = ToPoint(area._getSeriesArea()._getPrePoint(ArrayExtensions.Get<TLocation>(locations, ChartDataLoader.GetIntValue(0)), ChartDataLoader.GetIntValue(1) != 0));
                ng = ToPoint(area._getSeriesArea()._getNextPoint(ArrayExtensions.Get<TLocation>(locations, locations.Count - ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(1) != 0));
            }
            return new SplineCurve(xs, ys, pg, ng);
        }

        /// <summary>
        /// Returns null for a null position, or for one whose x or y is missing or NaN, so such a
        /// guide reaches SplineCurve as null.
        /// </summary>
        private IPoint ToPoint(IPosition location)
        {
            if (location != null)
            {
                double? midX = location._getX(), midY = location._getY();
                if (midX != null && midY != null && (!DoubleHelper.isNaN(midX)) && (!DoubleHelper.isNaN(midY)))
                {
                    return new Point2D((double)midX.Value, (double)midY.Value);
                }
            }
            return null;
        }
    }
}
