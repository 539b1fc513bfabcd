using System.Collections.Generic;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The members of a tablix row or column hierarchy.
    /// </summary>
    public class TablixHierarchy
    {
        public List<TablixMember> TablixMembers { get; } = new List<TablixMember>();
    }
}
