using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Position rule for pie label overlapping layout
    /// </summary>
    internal class ClockwiseOrderPositionRule : IPositionValidator
    {
        #region fields
        private readonly List<PieLabel> _labels;
        #endregion

        #region ctor
        /// <summary>
        /// Creates object of <see cref="ClockwiseOrderPositionRule"/>
        /// </summary>
        /// <param name="labels">label part info</param>
        public ClockwiseOrderPositionRule(List<PieLabel> labels)
        {
            _labels = labels;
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
            if (label._isInOrder(context.posInfo, _labels, context.pieCenter, context.clockwise))
            {
                return (label.intersectWith(context.posInfo, _labels) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }
        #endregion
    }
}
