using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Rendering.Data
{
    /// <summary>
    /// The data of a tablix member. A member with a group is a collection: its members are its group
    /// instances (in a recursive group, each followed by its children). A static member or an
    /// instance has the data members of the definition's child members, in its own scope.
    /// </summary>
    internal sealed class TablixDataMember
    {
        private readonly TablixMember _definition;
        private readonly bool _isInstance;

        public TablixDataMember(TablixMember definition, DataRegionScope scope, bool isInstance)
        {
            _definition = definition;
            Scope = scope;
            _isInstance = isInstance;
        }

        public DataRegionScope Scope { get; }

        public bool IsCollection => !_isInstance && _definition.Grouping != null;

        public int Level => _isInstance ? Scope.Scope.Level : 0;

        public IEnumerable<TablixDataMember> Members
        {
            get
            {
                if (!IsCollection)
                    return _definition.TablixMembers.Select(child => new TablixDataMember(child, Scope, false));
                var instances = _definition.IsRecursiveHierarchy() ? Scope.GroupHierarchy(_definition.Grouping) : Scope.Group(_definition.Grouping);
                return instances.Select(instance => new TablixDataMember(_definition, instance, true));
            }
        }
    }
}
