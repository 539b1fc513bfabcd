using System.Collections.Generic;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix;

namespace GrapeCity.ActiveReports.ReportsCore.Rendering.Components.Tablix
{
    /// <summary>
    /// The row or column hierarchy of a rendered tablix, with the widths (twips) of its header levels.
    /// </summary>
    internal sealed class TablixHierarchyItem : ITablixHierarchy
    {
        public TablixHierarchyItem(IEnumerable<ITablixMember> members, int[] levelSizes)
        {
            MemberCollection = members.ToLazyItemCollection();
            LevelSizes = levelSizes;
        }

        public IItemCollection<ITablixMember> MemberCollection { get; }

        public int[] LevelSizes { get; }
    }
}
