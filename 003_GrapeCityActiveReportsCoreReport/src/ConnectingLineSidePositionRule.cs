using GrapeCity.ActiveReports.Core.ReportItems.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Position rule for pie label overlapping layout
    /// </summary>
    internal class ConnectingLineSidePositionRule : IPositionValidator
    {
        #region fields
        private readonly PieLabel _reference;
        #endregion

        #region ctor
        /// <summary>
        /// Creates object of <see cref="ConnectingLineSidePositionRule"/>
        /// </summary>
        /// <param name="reference">label to compare with</param>
        public ConnectingLineSidePositionRule(PieLabel reference)
        {
            _reference = reference;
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
            bool needConnectingLines = label.needConnectingLines();
            PieLabelPositionInfo posInfo = context.posInfo;
            IPoint pieCenter = context.pieCenter;
            double angle = ChartGeometry.__getAngleByPoints(needConnectingLines ? posInfo.connectionPoint : posInfo.rotatedRectangle.center, pieCenter);
            double referenceAngle = _reference._getAngleForCheckOrder(pieCenter);
            if (MathHelper.sin(angle - referenceAngle) > ChartDataLoader.GetDoubleValue(0)
                == MathHelper.sin(label.angle() - _reference.angle()) > ChartDataLoader.GetDoubleValue(0))
            {
                return (_reference._intersectsWithRotatedRectangleAndLines(posInfo.rotatedRectangle, posInfo.linePoints, label.connectingLineWidth()) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }
        #endregion
    }
}
