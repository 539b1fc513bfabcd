/*
 * Looks up a resource name by reflection on a non-public static property of the core common
 * resources class and returns its value as a string, or null when that value is null.
 */
using GrapeCity.ActiveReports.ReportsCore.AssemblyResources;
using GrapeCity.ActiveReports.Extensibility.Rendering;
using CoreResources = GrapeCity.ActiveReports.ReportsCore.AssemblyResources.CommonResources;

namespace GrapeCity.ActiveReports.Internal;

internal class LocalizedTextService : ILocalizedTextService
{
    public string GetLocalizedText(string resourceName)
    {
        return typeof(CoreResources).GetProperty(resourceName, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
            .GetValue(null) is object data && data != null ? data.ToString() : null;
    }
}
