using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Position rule for pie label overlapping layout
    /// </summary>
    internal class AngleFitPositionRule : IPositionValidator
    {
        #region public functions
        /// <summary>
        /// Check if current position is valid
        /// </summary>
        /// <param name="label">label part info to check</param>
        /// <param name="context">context info</param>
        /// <returns>true if valid</returns>
        public bool isValidPosition(PieLabel label, PieLayoutContext context)
        {
            return label.needConnectingLines() 
                || ChartGeometry.__isFitAngle(ChartGeometry.__getAngleByPoints(context.posInfo.rotatedRectangle.center, context.pieCenter), label.startAngle(), label.endAngle());
        }
        #endregion
    }
}
