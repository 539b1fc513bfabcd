using System.Collections.Generic;

namespace GrapeCity.Enterprise.Data.DataEngine.Interfaces
{
    /// <summary>
    /// A data scope with members below it: its group instances (or its rows when no group is left).
    /// </summary>
    internal interface IDataScopeSource
    {
        IEnumerable<IDataScopeMember> GetMembers();

        /// <summary>The members of a recursive group, each followed by its children, depth first.</summary>
        IEnumerable<IDataScopeMember> GetHierarchyMembers();
    }
}
