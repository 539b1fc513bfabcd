using System.Collections.Generic;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// A member of a tablix hierarchy; a leaf member stands for one body row.
    /// </summary>
    public class TablixMember
    {
        /// <summary>The name of the member's group; null for a static member.</summary>
        public string Group { get; set; }

        /// <summary>The document map label of the member's group; none when null.</summary>
        public ExpressionInfo Label { get; set; }

        public List<TablixMember> TablixMembers { get; } = new List<TablixMember>();
    }
}
