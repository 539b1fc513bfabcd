using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.Enterprise.Data.DataEngine.Interfaces
{
    /// <summary>
    /// One instance of a data scope (a group instance or a row).
    /// </summary>
    internal interface IDataScopeMember : IDataScopeInternal
    {
        /// <summary>In a recursive group, the instance this one is a child of; null at the top.</summary>
        IDataScopeMember ParentLevel { get; }
    }
}
