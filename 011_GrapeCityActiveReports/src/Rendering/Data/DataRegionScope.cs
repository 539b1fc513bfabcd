using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.Enterprise.Data.DataEngine;
using GrapeCity.Enterprise.Data.DataEngine.Def;
using GrapeCity.Enterprise.Data.DataEngine.ExpressionEvaluation;
using GrapeCity.Enterprise.Data.DataEngine.Interfaces;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Rendering.Data
{
    /// <summary>
    /// A scope of a data region's data: the region, a group instance or a row, over the rows of its
    /// data set that fall in it. Its members are the instances of the next group level (by the values
    /// of the group expressions, in the order they first appear), or its rows when no level is left.
    /// Fields read its first row; aggregates run over its rows (or over the rows of the named
    /// enclosing group or region); parameters and globals come from the scope the region is in.
    /// </summary>
    internal class DataRegionScope : IDataScopeMember, IDataScopeSource, IExpressionScope
    {
        private static readonly IReadOnlyList<Grouping> NoLevels = new Grouping[0];
        private readonly IExpressionScope _outer;
        private readonly IReadOnlyList<Grouping> _levels;
        private readonly DataRegionScope _parent;

        /// <param name="rows">The rows of the region (row scopes of its data set).</param>
        /// <param name="outer">The scope the region is placed in.</param>
        /// <param name="levels">The groupings below the region, outermost first.</param>
        public DataRegionScope(string name, IReadOnlyList<IExpressionScope> rows, IExpressionScope outer, IReadOnlyList<Grouping> levels, Content content)
            : this(name, new DataTree<IExpressionScope>.Scope(rows, 0, null), outer, levels ?? NoLevels, content ?? Content.Empty, null, null, 1)
        {
        }

        private DataRegionScope(string name, DataTree<IExpressionScope>.Scope scope, IExpressionScope outer, IReadOnlyList<Grouping> levels, Content content,
            DataRegionScope parent, IDataScopeMember parentLevel, int rowNumber)
        {
            Name = name;
            Scope = scope;
            _outer = outer;
            _levels = levels;
            DataContent = content;
            _parent = parent;
            ParentLevel = parentLevel;
            RowNumber = rowNumber;
        }

        public string Name { get; }

        public DataTree<IExpressionScope>.Scope Scope { get; }

        public IReadOnlyList<IExpressionScope> Rows => Scope.Rows;

        public Content DataContent { get; }

        public IDataScopeMember ParentLevel { get; }

        public int RowNumber { get; }

        public IEvaluationContext EvaluationContext => new ScopeEvaluationContext(this);

        public object Evaluate(ExpressionInfo expression) => expression?.Evaluate(this);

        public object GetFieldValue(int index) => Evaluate(DataContent.Fields[index]);

        public IEnumerable<IDataScopeMember> GetMembers() =>
            _levels.Count == 0 ? RowMembers() : Group(_levels[0], _levels.Skip(1).ToList());

        public IEnumerable<IDataScopeMember> GetHierarchyMembers() =>
            _levels.Count == 0 ? RowMembers() : GroupHierarchy(_levels[0], _levels.Skip(1).ToList());

        /// <summary>The instances of a grouping of this scope's rows.</summary>
        public IEnumerable<DataRegionScope> Group(Grouping grouping) => Group(grouping, NoLevels);

        /// <summary>The instances of a recursive grouping: each instance followed by its children, depth first.</summary>
        public IEnumerable<DataRegionScope> GroupHierarchy(Grouping grouping) => GroupHierarchy(grouping, NoLevels);

        /// <summary>The scope of the rows this scope shares with another (a row group instance and a column group instance).</summary>
        public DataRegionScope Intersect(DataRegionScope other)
        {
            var shared = new HashSet<IExpressionScope>(other.Rows);
            var rows = Rows.Where(shared.Contains).ToList();
            return new DataRegionScope(Name, new DataTree<IExpressionScope>.Scope(rows, Scope.Level, Scope.Parent), _outer, NoLevels, DataContent, this, ParentLevel, RowNumber);
        }

        private IEnumerable<DataRegionScope> RowMembers() =>
            Rows.Select((row, i) => Child(null, new[] { row }, NoLevels, 0, null, null, i + 1));

        private IEnumerable<DataRegionScope> Group(Grouping grouping, IReadOnlyList<Grouping> rest) =>
            Instances(grouping).Select((rows, i) => Child(grouping.Name, rows, rest, 0, null, null, i + 1));

        private IEnumerable<DataRegionScope> GroupHierarchy(Grouping grouping, IReadOnlyList<Grouping> rest)
        {
            var instances = Instances(grouping).Select(rows => new { rows, key = Key(grouping, rows[0]), parent = Text(grouping.Parent?.Evaluate(rows[0])) }).ToList();
            var keys = new HashSet<string>(instances.Select(i => i.key));
            var number = 0;
            IEnumerable<DataRegionScope> Walk(string parentKey, DataRegionScope parent, int level)
            {
                foreach (var instance in instances.Where(i => parentKey == null ? i.parent == null || !keys.Contains(i.parent) : i.parent == parentKey && i.key != parentKey))
                {
                    var member = Child(grouping.Name, instance.rows, rest, level, parent?.Scope, parent, ++number);
                    yield return member;
                    foreach (var child in Walk(instance.key, member, level + 1))
                        yield return child;
                }
            }
            return Walk(null, null, 0).ToList();
        }

        // A grouping without group expressions (a details group) has an instance per row.
        private IEnumerable<IReadOnlyList<IExpressionScope>> Instances(Grouping grouping) =>
            grouping.GroupExpressions.Count == 0
                ? Rows.Select(row => (IReadOnlyList<IExpressionScope>)new[] { row })
                : Rows.GroupBy(row => Key(grouping, row)).Select(g => (IReadOnlyList<IExpressionScope>)g.ToList());

        private DataRegionScope Child(string name, IReadOnlyList<IExpressionScope> rows, IReadOnlyList<Grouping> levels, int level,
            DataTree<IExpressionScope>.Scope parentNode, IDataScopeMember parentLevel, int rowNumber) =>
            new DataRegionScope(name, new DataTree<IExpressionScope>.Scope(rows, level, parentNode), _outer, levels, DataContent, this, parentLevel, rowNumber);

        private static string Key(Grouping grouping, IExpressionScope row) =>
            string.Join("\u001f", grouping.GroupExpressions.Select(e => Text(e.Evaluate(row))));

        private static string Text(object value) => value == null || value is DBNull ? null : Convert.ToString(value, CultureInfo.InvariantCulture);

        public object GetField(string name) => Rows.Count > 0 ? Rows[0].GetField(name) : null;

        public object GetParameter(string name) => _outer.GetParameter(name);

        public object GetGlobal(string name) => _outer.GetGlobal(name);

        public IEnumerable<IExpressionScope> GetRows(string scopeName)
        {
            if (scopeName == null)
                return Rows;
            for (var scope = this; scope != null; scope = scope._parent)
            {
                if (string.Equals(scope.Name, scopeName, StringComparison.OrdinalIgnoreCase))
                    return scope.Rows;
            }
            return _outer.GetRows(scopeName);
        }
    }
}
