using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;
using GrapeCity.Enterprise.Data.Expressions;

namespace GrapeCity.ActiveReports.Rendering.Data
{
    /// <summary>
    /// The data of a tablix: its rows, and the data members of its row and column hierarchies.
    /// </summary>
    internal sealed class TablixData : DataRegionScope
    {
        private readonly PageReportModel.Tablix _definition;

        public TablixData(PageReportModel.Tablix definition, IReadOnlyList<IExpressionScope> rows, IExpressionScope outer)
            : base(definition.Name, rows, outer, null, null)
        {
            _definition = definition;
        }

        public IEnumerable<TablixDataMember> RowMembers => _definition.TablixRowHierarchy.TablixMembers.Select(m => new TablixDataMember(m, this, false));

        public IEnumerable<TablixDataMember> ColumnMembers => _definition.TablixColumnHierarchy.TablixMembers.Select(m => new TablixDataMember(m, this, false));

        /// <summary>The corner is evaluated in the scope of the whole tablix.</summary>
        public IDataScopeInternal Corner => this;
    }
}
