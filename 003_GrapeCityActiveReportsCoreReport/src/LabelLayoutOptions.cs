using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;
using System.Drawing;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Parameters for pie label overlapping
    /// </summary>
    internal class LabelLayoutOptions
    {
        #region public properties
        /// <summary>
        /// Angle step for pie label overlapping
        /// </summary>
        public double angleStep { get; set; }
        /// <summary>
        /// Push angle step for pie label overlapping
        /// </summary>
        public double pushAngleStep { get; set; }
        /// <summary>
        /// Angle range
        /// </summary>
        public double angleRange { get; set; }
        /// <summary>
        /// Radius step for pie label overlapping
        /// </summary>
        public double radiusStep { get; set; }
        /// <summary>
        /// Point normalize unit for pie label overlapping
        /// </summary>
        public double pointNormalizeUnit { get; set; }
        /// <summary>
        /// Horizontal line width for pie label overlapping
        /// </summary>
        public double horizontalLineWidth { get; set; }
        #endregion
    }
}
