namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Equality comparer for path commands.
    /// </summary>
    internal class PathCommandComparers : EquatableComparer<IPathCommand>
    {
        ///<summary>Default equality comparer.</summary>
        public PathCommandComparers()
        {
        }
        /// <summary>
        /// Shared comparer instance for single path commands.
        ///</summary>
        public static readonly PathCommandComparers _pathCommandEqualityComparer = new PathCommandComparers();
        /// <summary>
        /// Shared comparer instance for lists of path commands.
        /// </summary>
        public static readonly ListEqualityComparer<IPathCommand> _pathCommandArrayEqualityComparer = new ListEqualityComparer<IPathCommand>(_pathCommandEqualityComparer);
    }
}
