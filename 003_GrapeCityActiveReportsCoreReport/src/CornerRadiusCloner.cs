/*
 * Deep-copies a four-corner radius set into a new CornerRadii. The copy keeps the source's
 * strict-mode flag and raw option, and each corner value is copied through the shared
 * ValueOptionCloner instance.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CornerRadiusCloner : ICloneFactory<ICornerSet>
    {
        public ICornerSet _cloneOf(ICornerSet source)
        {
            // A source that does not implement IStrictModeOption passes null, which leaves the
            // clone's strict mode to the CornerRadii constructor.
            bool? strictMode = source is IStrictModeOption strictOption ? strictOption._strictMode : default(bool?);
            CornerRadii clone = new CornerRadii(default(JsonElement?), strictMode);
            clone._setOption(source.option());
            // Each corner is copied on its own. A missing corner stays null in the copy and is not
            // given a default.
            clone.topLeft = source.topLeft != null ? ValueOptionCloner._valueOptionCloneMarker._cloneOf(source.topLeft) : null;
            clone.topRight = source.topRight != null ? ValueOptionCloner._valueOptionCloneMarker._cloneOf(source.topRight) : null;
            clone.bottomLeft = source.bottomLeft != null ? ValueOptionCloner._valueOptionCloneMarker._cloneOf(source.bottomLeft) : null;
            clone.bottomRight = source.bottomRight != null ? ValueOptionCloner._valueOptionCloneMarker._cloneOf(source.bottomRight) : null;
            return clone;
        }

        /// <summary>
        /// Shared instance holding no state; BorderRadiusCloner uses it for both radius axes.
        /// </summary>
        public static readonly CornerRadiusCloner _borderRadiusValueOptionCloneMaker = new CornerRadiusCloner();
    }
}
