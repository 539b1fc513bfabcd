using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.Expressions;
using GrapeCity.Enterprise.Data.Expressions.Tools;

namespace GrapeCity.ActiveReports.Rendering.Data
{
    /// <summary>
    /// Questions asked of a tablix member's definition.
    /// </summary>
    internal static class TablixMemberExtensions
    {
        /// <summary>Whether the member's group is recursive (it has a parent expression).</summary>
        public static bool IsRecursiveHierarchy(this TablixMember member) => member.Grouping != null && !member.Grouping.Parent.IsNullOrEmpty();
    }
}
