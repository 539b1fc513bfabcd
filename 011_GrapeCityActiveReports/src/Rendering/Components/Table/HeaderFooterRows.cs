using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.Enterprise.Data.DataEngine.Interfaces;

namespace GrapeCity.ActiveReports.Rendering.Components.Table
{
    /// <summary>
    /// One instance of a table group: the group's header and footer rows in the instance's scope, and
    /// the instances of the next group level (or, at the last level, the details) inside it.
    /// </summary>
    internal sealed class HeaderFooterRows : ITableGroup
    {
        private readonly Table _table;
        private readonly int _groupIndex;
        private readonly IDataScopeMember _dataScope;

        public HeaderFooterRows(Table table, int groupIndex, IDataScopeMember dataScope)
        {
            _table = table;
            _groupIndex = groupIndex;
            _dataScope = dataScope;
        }

        public ITableHeaderFooterRows Header => _table.CreateHeaderFooter(_table.Definition.TableGroups[_groupIndex].Header, _dataScope);

        public ITableHeaderFooterRows Footer => _table.CreateHeaderFooter(_table.Definition.TableGroups[_groupIndex].Footer, _dataScope);

        public IItemCollection<ITableGroup> SubGroups => _table.CreateGroups((IDataScopeSource)_dataScope, _groupIndex + 1);

        /// <summary>The details of the instance: those of its subgroups, or its own at the last level.</summary>
        public IItemCollection<ITableDetail> Details
        {
            get
            {
                var subGroups = SubGroups;
                return subGroups.Count > 0
                    ? subGroups.SelectMany(group => group.Details).ToLazyItemCollection()
                    : _table.CreateDetails((IDataScopeSource)_dataScope);
            }
        }
    }
}
