namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Stand-in for a hidden-string decoder: the strings are not shipped and none is decoded. A call
    // returns a stable token made from its argument (the same call gives the same token).
    internal static class ed
    {
        public static string hgf(int id)
        {
            return "ed.hgf." + id;
        }
    }
}
