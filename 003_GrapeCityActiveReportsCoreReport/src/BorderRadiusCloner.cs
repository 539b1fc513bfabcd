/*
 * Deep-copies a border-radius option. It builds a new RadiusOptions2 with the source's strict-mode
 * flag and raw option. It then copies the horizontal and vertical radii through the shared
 * CornerRadiusCloner instance, so the copy gets its own radius sets instead of the source's.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class BorderRadiusCloner : ICloneFactory<ICornerRadius>
    {
        public ICornerRadius _cloneOf(ICornerRadius source)
        {
            bool? strictMode = source is IStrictModeOption strictOption ? strictOption._strictMode : default(bool?);
            RadiusOptions2 clone = new RadiusOptions2(default(JsonElement?), strictMode);
            clone._setOption(source.option());
            // A null radius stays null. Each non-null radius is a corner set, copied corner by
            // corner by CornerRadiusCloner.
            clone.horizontalRadius = source.horizontalRadius != null ? CornerRadiusCloner._borderRadiusValueOptionCloneMaker._cloneOf(source.horizontalRadius) : null;
            clone.verticalRadius = source.verticalRadius != null ? CornerRadiusCloner._borderRadiusValueOptionCloneMaker._cloneOf(source.verticalRadius) : null;
            return clone;
        }

        public static readonly BorderRadiusCloner _borderRadiusOptionCloneMaker = new BorderRadiusCloner();
    }
}
