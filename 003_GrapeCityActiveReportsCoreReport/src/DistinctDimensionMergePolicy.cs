/*
 * Default merge policy that accepts any dimension list and removes duplicates, keeping each
 * dimension at the place it first appears.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class DistinctDimensionMergePolicy : IPointMerger, IInterfaceQuery
    {
        public static readonly DistinctDimensionMergePolicy _defaultDimensionMergePolicy = new DistinctDimensionMergePolicy();

        public bool _canMerge(List<IDimension> dimensions)
        {
            return true;
        }

        public List<IDimension> _merge(List<IDimension> dimensions)
        {
            // An empty input gives null, not an empty list.
            if (dimensions.Count == 0)
            {
                return null;
            }

            var result = new List<IDimension>();

            foreach (var dimension in dimensions)
            {
                // Duplicates are found with ArrayExtensions.indexOf, so for [a, b, a] the result
                // is [a, b].
                if (ArrayExtensions.indexOf(result, dimension) == -1)
                {
                    ArrayExtensions.Push(result, new[] { dimension });
                }
            }

            return result;
        }

        public IInterfaceQuery queryInterface(string interfaceId)
        {
            // Answers only for this one interface id; every other id gets null.
            return interfaceId == "639b3513-d529-44d0-9247-f87fa5a1b610" ? this : null;
        }
    }
}
