/*
 * Marks an axis as X or Y; X is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    public enum AxisType
    {
        X, Y
    }
}
