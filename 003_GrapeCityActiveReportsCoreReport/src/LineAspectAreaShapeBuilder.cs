/*
 * Produces a LineShape for an area piece from its valid located points. The pre and next points
 * are added at the ends unless they repeat the end points. Arc settings fixed when the builder is
 * made are passed along with the points. GetAspectText turns the line aspect into text before it
 * is handed over, and the large-arc flag and both angles pass through unchanged.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart_;
using GrapeCity.ActiveReports.Core.ReportItems.Chart_.I;
using GrapeCity.Data.Preservation;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Toolkit;
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LineAspectAreaShapeBuilder : IAreaShapeLineBuilder
    {
        /// <summary>
        /// These are set once in the constructor and read on every call, so one instance always
        /// yields shapes with the same aspect and arc settings.
        /// </summary>
        private readonly LineAspect _aspect;
        private readonly bool _isLargeArc;
        private readonly double _startAngle;
        private readonly double _sweepAngle;

        public LineAspectAreaShapeBuilder(LineAspect aspect, bool isLargeArc, double startAngle, double sweepAngle) : base()
        {
            _aspect = aspect;
            _isLargeArc = isLargeArc;
            _startAngle = startAngle;
            _sweepAngle = sweepAngle;
        }

        public ISegmentsProvider _buildAreaShapeSegmentedLine<TLocation>(IAreaPieceView area, List<TLocation> locations, IPoint prePoint, IPoint nextPoint) where TLocation : IPosition
        {
            // At or below the loaded threshold an empty PolylineSegments comes back instead of a
            // LineShape.
            if (locations.Count <= ChartDataLoader.GetIntValue(0))
            {
                return new PolylineSegments(new List<List<double>>(), new List<List<double>>());
            }
            List<double> xs = new List<double>();
            List<double> ys = new List<double>();
            // A location is kept only when both coordinates are present and not NaN, so xs and ys
            // stay index-aligned.
            locations.ForEach(delegate (TLocation loc)
            {
                double? x = loc._getX(), y = loc._getY();
                if ((x != null) && (y != null) && (!DoubleHelper.isNaN(x)) && (!DoubleHelper.isNaN(y)))
                {
                    ArrayExtensions.Push<double>(xs, new double[] { (double)x.Value });
                    ArrayExtensions.Push<double>(ys, new double[] { (double)y.Value });
                }
            });
            double num = MathHelper.smaller((double)xs.Count, (double)ys.Count);
            // prePoint goes in front unless it equals the first valid point; when too few valid
            // points exist, it is added without that comparison.
            if ((prePoint != null) && (num <= ChartDataLoader.GetDoubleValue(0) || num > ChartDataLoader.GetDoubleValue(0) && (prePoint.X != ArrayExtensions.Get<double>(xs, ChartDataLoader.GetIntValue(0)) || prePoint.Y != ArrayExtensions.Get<double>(ys, ChartDataLoader.GetIntValue(0)))))
            {
                ArrayExtensions.unshift<double>(xs, new double[] { prePoint.X });
                ArrayExtensions.unshift<double>(ys, new double[] { prePoint.Y });
            }
            // nextPoint is appended unless it equals the current last entry.
            if (nextPoint != null && (num <= ChartDataLoader.GetDoubleValue(0) || (num > ChartDataLoader.GetDoubleValue(0) && (nextPoint.X != ArrayExtensions.Get<double>(xs, xs.Count - ChartDataLoader.GetIntValue(1)) || nextPoint.Y != ArrayExtensions.Get<double>(ys, ys.Count - ChartDataLoader.GetIntValue(1))))))
            {
                ArrayExtensions.Push<double>(xs, new double[] { nextPoint.X });
                ArrayExtensions.Push<double>(ys, new double[] { nextPoint.Y });
            }
            // No guide points are fetched from the series area here; the shape gets only the
            // coordinate lists and the stored settings.
            return new LineShape(xs, ys, GetAspectText(_aspect), _isLargeArc, _startAngle, _sweepAngle);
        }

        /// <summary>
        /// Two aspect values, each cast from a loaded integer, map to their own decoded text, and
        /// any other aspect falls back to a third.
        /// </summary>
        private string GetAspectText(LineAspect aspect)
        {
            if (aspect == (LineAspect)ChartDataLoader.GetIntValue(3))
            {
                return TextResources.DecodeText("", 58839);
            }
            if (aspect == (LineAspect)ChartDataLoader.GetIntValue(14))
            {
                return TextResources.DecodeText("", 61285);
            }
            return TextResources.DecodeText("", 58040);
        }
    }
}
