using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// How a data source connects.
    /// </summary>
    public class ConnectionProperties
    {
        public string DataProvider { get; set; }

        public ExpressionInfo ConnectString { get; set; } = ExpressionInfo.EmptyString;
    }
}
