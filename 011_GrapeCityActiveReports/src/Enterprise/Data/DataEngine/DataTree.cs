using System.Collections.Generic;

namespace GrapeCity.Enterprise.Data.DataEngine
{
    /// <summary>
    /// The data of a region as a tree of scopes: the region, its group instances, its rows.
    /// </summary>
    internal static class DataTree<T>
    {
        /// <summary>
        /// One node: the rows under it and, in a recursive group, its depth and its parent instance.
        /// </summary>
        internal sealed class Scope
        {
            public Scope(IReadOnlyList<T> rows, int level, Scope parent)
            {
                Rows = rows;
                Level = level;
                Parent = parent;
            }

            public IReadOnlyList<T> Rows { get; }

            public int Level { get; }

            public Scope Parent { get; }
        }
    }
}
