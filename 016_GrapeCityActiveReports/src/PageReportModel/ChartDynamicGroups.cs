using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The dynamic categories or series of a classic chart grouping: the grouping and the order of its groups.
    /// </summary>
    public class ChartDynamicGroups
    {
        public Grouping Grouping { get; set; } = new Grouping();

        public List<SortBy> Sorting { get; } = new List<SortBy>();
    }
}
