using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The title of a classic chart axis: its text and style.
    /// </summary>
    public class ChartAxisTitle
    {
        public ExpressionInfo Caption { get; set; }

        public Style Style { get; set; } = new Style();
    }
}
