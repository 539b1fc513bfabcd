using GrapeCity.ActiveReports.Core.ReportItems.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Position rule for pie label overlapping layout
    /// </summary>
    internal class PiePieceIntersectionRule : IPositionValidator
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
            return (label._isIntersectWithPiePieces(context.pieCenter, context.posInfo.rotatedRectangle, label.offset()) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
        }
        #endregion
    }
}
