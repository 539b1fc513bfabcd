/*
 * Marker attribute with no data, placed at most once on a property or field and not inherited.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    [System.AttributeUsage(System.AttributeTargets.Property | System.AttributeTargets.Field, AllowMultiple = false, Inherited = false)]
    internal class ExcludedAttribute : System.Attribute
    {
        public             ExcludedAttribute()
        {
        }

    }
}
