using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// An image: bytes embedded in the template, or a file or URL its value names.
    /// </summary>
    public class Image : ReportItem
    {
        public string Source { get; set; }

        public ExpressionInfo Value { get; set; } = ExpressionInfo.EmptyString;

        public string MIMEType { get; set; }

        public string Sizing { get; set; }
    }
}
