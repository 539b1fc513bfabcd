using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Position rule for pie label overlapping layout
    /// </summary>
    internal class SameSideAnglePositionRule : IPositionValidator
    {
        #region fields
        private readonly double _angularRange;
        #endregion

        #region ctor
        /// <summary>
        /// Creates object of <see cref="SameSideAnglePositionRule"/>
        /// </summary>
        /// <param name="angularRange">angular range</param>
        public SameSideAnglePositionRule(double angularRange)
        {
            _angularRange = angularRange;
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
            return MathHelper.sin(ChartGeometry.__getAngleByPoints(label.needConnectingLines() ? context.posInfo.connectionPoint : context.posInfo.rotatedRectangle.center, context.pieCenter) - _angularRange) > ChartDataLoader.GetDoubleValue(0)
                == MathHelper.sin(label.angle() - _angularRange) > ChartDataLoader.GetDoubleValue(0);
        }
        #endregion
    }
}
