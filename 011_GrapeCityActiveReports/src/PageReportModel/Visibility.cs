using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// Whether an item is hidden, and the item whose click toggles it.
    /// </summary>
    public class Visibility
    {
        public ExpressionInfo Hidden { get; set; }

        public string ToggleItem { get; set; }
    }
}
