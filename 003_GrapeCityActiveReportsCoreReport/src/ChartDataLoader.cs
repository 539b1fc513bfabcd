// Stand-in for the loader of the part's hidden constant table. The table is not shipped, and none is decoded:
// each call returns a stable value built from its argument, the table index itself.
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static class ChartDataLoader
    {
        public static int GetIntValue(int index) => index;

        public static double GetDoubleValue(int index) => index;

        public static long GetLongValue(int index) => index;
    }
}
