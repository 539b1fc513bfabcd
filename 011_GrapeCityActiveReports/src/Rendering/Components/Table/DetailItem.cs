using System.Collections.Generic;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.Enterprise.Data.DataEngine.Interfaces;

namespace GrapeCity.ActiveReports.Rendering.Components.Table
{
    /// <summary>
    /// One detail instance of a table (a row, or a group of rows when the details are grouped): the
    /// detail rows in its scope.
    /// </summary>
    internal sealed class DetailItem : ITableDetail
    {
        private readonly Table _table;
        private readonly Details _definition;

        /// <param name="isLeaf">In recursive details, whether no instance nested under this one follows it.</param>
        public DetailItem(Table table, Details definition, IDataScopeMember dataScope, bool isLeaf)
        {
            _table = table;
            _definition = definition;
            DataScope = dataScope;
            IsLeaf = isLeaf;
        }

        public IDataScopeMember DataScope { get; }

        public bool IsLeaf { get; }

        /// <summary>The depth of the instance in recursive details (0 otherwise).</summary>
        public int Level
        {
            get
            {
                var level = 0;
                for (var parent = DataScope.ParentLevel; parent != null; parent = parent.ParentLevel)
                    level++;
                return level;
            }
        }

        public IEnumerable<ITableRow> Rows => _table.CreateRows(_definition.TableRows, _table.CreateRowsPrograms(_definition.TableRows), DataScope);
    }
}
