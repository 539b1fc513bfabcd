using GrapeCity.ActiveReports.Rendering.Data;

namespace GrapeCity.Enterprise.Data.DataEngine.DataProcessing
{
    /// <summary>
    /// Where a member stands in its hierarchy.
    /// </summary>
    internal static class MemberIndexHelper
    {
        /// <summary>The depth of a recursive group's instance (0 at the top, and for every other member).</summary>
        public static int GetLevel(TablixDataMember member) => member.Level;
    }
}
