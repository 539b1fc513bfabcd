using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Position info for pie label overlapping
    /// </summary>
    internal class PieLabelPositionInfo
    {
        /// <summary>
        /// Rotated rectangle for pie label overlapping
        /// </summary>
        public RotatedShape rotatedRectangle { get; set; }
        /// <summary>
        /// Line points for pie label overlapping
        /// </summary>
        public List<IPoint> linePoints { get; set; }
        /// <summary>
        /// Connection point for pie label overlapping
        /// </summary>
        public IPoint connectionPoint { get; set; }
        /// <summary>
        /// Radius for pie label overlapping
        /// </summary>
        public double radius { get; set; }
        /// <summary>
        /// Angle for pie label overlapping
        /// </summary>
        public double angle { get; set; }
    }
}
