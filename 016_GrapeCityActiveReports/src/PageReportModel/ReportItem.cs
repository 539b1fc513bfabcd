using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// An item of a report template, placed at its position with its size.
    /// </summary>
    public abstract class ReportItem
    {
        public string Name { get; set; }

        public Length Top { get; set; }

        public Length Left { get; set; }

        public Length Width { get; set; }

        public Length Height { get; set; }

        public int ZIndex { get; set; }

        public Style Style { get; set; } = new Style();

        public ExpressionInfo Bookmark { get; set; }

        public ExpressionInfo ToolTip { get; set; }

        /// <summary>The item's entry in the document map (table of contents); none when null.</summary>
        public ExpressionInfo Label { get; set; }

        /// <summary>Whether the item is hidden; visible when null.</summary>
        public Visibility Visibility { get; set; }

        public string DataElementName { get; set; }

        public bool KeepTogether { get; set; }
    }
}
