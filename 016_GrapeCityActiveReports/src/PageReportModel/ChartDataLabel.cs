using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The label of a classic chart data point: whether it shows, its text and its position.
    /// </summary>
    public class ChartDataLabel
    {
        public bool Visible { get; set; }

        public ExpressionInfo Value { get; set; }

        public DataLabelPosition Position { get; set; }
    }
}
