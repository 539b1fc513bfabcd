using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A series of a classic chart: its type and subtype (read when the chart uses per-series types), the value axis it is drawn on, and its data points.
    /// </summary>
    public class ChartSeries
    {
        public ChartType Type { get; set; }

        public ChartSubtype Subtype { get; set; }

        public string ValueAxisName { get; set; }

        public List<ChartDataPoint> DataPoints { get; } = new List<ChartDataPoint>();
    }
}
