using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The title of a classic chart: its text, style and horizontal position.
    /// </summary>
    public class ChartTitle
    {
        public ExpressionInfo Caption { get; set; }

        public Style Style { get; set; } = new Style();

        public ChartTitlePosition Position { get; set; }
    }
}
