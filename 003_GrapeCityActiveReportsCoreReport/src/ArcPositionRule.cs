/*
 * Decides whether a candidate pie label position lies on the correct side of a boundary angle. The
 * base angle points from the stored start point to the label's start point. If those points
 * coincide, the base is one edge of a window centred on the label's angle. The base is then swung
 * by _dMax in the rotation direction. The sign of the sine of the candidate angle minus that
 * boundary gives the side, which must match the direction.
 */
using System;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Position rule for pie label overlapping layout
    /// </summary>
    internal class ArcPositionRule : IPositionValidator
    {
        #region fields
        private readonly IPoint _startPoint;
        private readonly double _dMax;
        #endregion

        #region ctor
        /// <summary>
        /// Creates object of <see cref="ArcPositionRule"/>
        /// </summary>
        /// <param name="startPoint">start point</param>
        /// <param name="dMax">dMax</param>
        public ArcPositionRule(IPoint startPoint, double dMax)
        {
            if (startPoint == null)
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(16), Array.Empty<object>());
            // Positions are rejected at construction when dMax does not exceed the loader
            // threshold, and the error reports the offending value.
            if (dMax <= ChartDataLoader.GetDoubleValue(0))
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(35), new object[] { dMax });

            _startPoint = startPoint;
            _dMax = dMax;
        }
        #endregion

        #region public functions
        /// <summary>
        /// Check if current position is valid
        /// </summary>
        /// <param name="label">label part info to check</param>
        /// <param name="context">context info</param>
        /// <returns>true if valid</returns>
        public bool isValidPosition(PieLabel label, PieLayoutContext context)
        {
            IPoint end = label._startPoint;

            double angle = default;
            bool clockwise = context.clockwise;

            __getInitialAngle(label, end, context, clockwise, out angle);

            if (clockwise)
                angle += _dMax;
            else
                angle -= _dMax;

            double ss = MathHelper.sin(context.posInfo.angle - angle);
            // A zero sine means the candidate lies exactly on the boundary line, so a fixed
            // loader-supplied result is returned instead of a side comparison.
            if (ss == ChartDataLoader.GetDoubleValue(0))
                return ChartDataLoader.GetIntValue(0) != 0;

            return clockwise == ss > ChartDataLoader.GetDoubleValue(0);
        }

        private void __getInitialAngle(PieLabel label, IPoint end, PieLayoutContext context, bool clockwise, out double angle)
        {
            // Only exact coordinate equality takes the window branch; nearly equal points use the
            // point-based angle.
            if (end.Y == _startPoint.Y && end.X == _startPoint.X)
            {
                double v = label.angle();
                double nd = context.layoutOption.angleRange / ChartDataLoader.GetDoubleValue(16);
                double bound1 = v - nd;
                double bound2 = v + nd;

                // Clockwise starts from the lower window edge, because the caller then adds _dMax;
                // counter-clockwise starts from the upper edge and subtracts it.
                angle = clockwise ? bound1 : bound2;
            }
            else
                angle = ChartGeometry.__getAngleByPoints(_startPoint, end);
        }

        #endregion
    }
}
