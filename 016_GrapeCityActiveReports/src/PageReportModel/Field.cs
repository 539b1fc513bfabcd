using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A field of a data set: the column it reads, or a calculated value.
    /// </summary>
    public class Field
    {
        public string Name { get; set; }

        public string DataField { get; set; }

        public ExpressionInfo Value { get; set; }
    }
}
