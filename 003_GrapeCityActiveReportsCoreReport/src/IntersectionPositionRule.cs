using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Position rule for pie label overlapping layout
    /// </summary>
    internal class IntersectionPositionRule : IPositionValidator
    {
        #region fields
        private readonly List<PieLabel> _itemsNeedConsiderCheck;
        #endregion

        #region ctor
        /// <summary>
        /// Creates object of <see cref="IntersectionPositionRule"/>
        /// </summary>
        /// <param name="plot">plot definition</param>
        public IntersectionPositionRule(PieLabelGroup plot)
        {
            _itemsNeedConsiderCheck = plot.getItemsNeedConsiderCheck();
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
            return (label.intersectWith(context.posInfo, _itemsNeedConsiderCheck) ? 1 : 0) == ChartDataLoader.GetIntValue(0);
        }
        #endregion
    }
}
