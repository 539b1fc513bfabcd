using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// What clicking an item does: follow a hyperlink, jump to a bookmark, drill through to another report or apply parameters.
    /// </summary>
    public class Action
    {
        public ExpressionInfo Hyperlink { get; set; }

        public ExpressionInfo BookmarkLink { get; set; }

        public Drillthrough Drillthrough { get; set; } = new Drillthrough();

        /// <summary>The parameters the action sets in this report; null when it sets none.</summary>
        public ApplyParametersAction ApplyParameters { get; set; }
    }
}
