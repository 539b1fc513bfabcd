/*
 * Unspecified and time units from millisecond to year; Unspecified is zero.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    public enum AxisDateMode
    {
        Unspecified, MilliSecond, Second, Minute, Hour, Day, Week, Month, Year
    }
}
