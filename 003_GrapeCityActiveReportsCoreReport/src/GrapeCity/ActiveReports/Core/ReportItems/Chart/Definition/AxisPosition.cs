/*
 * Where an axis sits: Far, Near or None; Far is the zero default.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    public enum AxisPosition
    {
        Far, Near, None
    }
}
