using System.Collections.Generic;

namespace GrapeCity.Enterprise.Data.DataEngine
{
    /// <summary>
    /// The data of a region as a tree of scopes: the region, its group instances, its rows. As the
    /// result of a report's data, the tree's root scope (<see cref="Data"/>) holds the report's values
    /// and the data regions in it, each with the scopes of its own data.
    /// </summary>
    internal sealed class DataTree<T>
    {
        public DataTree(Scope data)
        {
            Data = data;
        }

        /// <summary>The root scope.</summary>
        public Scope Data { get; }

        /// <summary>
        /// One node: the rows under it and, in a recursive group, its depth and its parent instance;
        /// in a result tree, the values of its expressions and the data regions in it.
        /// </summary>
        internal sealed class Scope
        {
            public Scope(IReadOnlyList<T> rows, int level, Scope parent, T[] values = null, IReadOnlyList<DataRegion> regions = null)
            {
                Rows = rows;
                Level = level;
                Parent = parent;
                Values = values ?? new T[0];
                Regions = regions ?? new DataRegion[0];
            }

            public IReadOnlyList<T> Rows { get; }

            public int Level { get; }

            public Scope Parent { get; }

            public T[] Values { get; }

            public IReadOnlyList<DataRegion> Regions { get; }
        }

        /// <summary>A data region in a scope, with the scope of its own data.</summary>
        internal abstract class DataRegion
        {
            protected DataRegion(Scope scope)
            {
                Scope = scope;
            }

            public Scope Scope { get; }
        }

        /// <summary>A list: the scopes of its group instances.</summary>
        internal sealed class List : DataRegion
        {
            public List(Scope scope, IReadOnlyList<Scope> groups)
                : base(scope)
            {
                Groups = groups;
            }

            public IReadOnlyList<Scope> Groups { get; }
        }

        /// <summary>A tablix: the rows of its body.</summary>
        internal sealed class Tablix : DataRegion
        {
            public Tablix(Scope scope, IReadOnlyList<BodyRow> body)
                : base(scope)
            {
                Body = body;
            }

            public IReadOnlyList<BodyRow> Body { get; }
        }

        /// <summary>A row of a tablix body: the scopes of its cells.</summary>
        internal sealed class BodyRow
        {
            public BodyRow(Scope[] cells)
            {
                Cells = cells;
            }

            public Scope[] Cells { get; }
        }
    }
}
