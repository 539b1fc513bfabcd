namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Kinds of the tokens of a formatted line (FormatToken): plain text has no kind; a style token
    /// carries the CSS style of the line.
    /// </summary>
    internal static class BaseLineItem
    {
        public const string TextItemView = null;

        public const string ElementStyleItemView = "Style";
    }
}
