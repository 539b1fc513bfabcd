/*
 * Holds the "SwingXy" layout type string that SwingXyPlugin checks for.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SwingXyLayout
    {
        public const string _layoutType = "SwingXy";
    }

}
