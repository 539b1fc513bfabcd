namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Names of the pointer events the scrollbars listen to (tokens made from their own names).
    /// </summary>
    internal static class blo
    {
        internal static class cy
        {
            public const string ai = "blo.cy.ai";
        }

        internal static class cz
        {
            public const string ai = "blo.cz.ai";
        }

        internal static class da
        {
            public const string ai = "blo.da.ai";
        }

        internal static class bm
        {
            public const string ai = "blo.bm.ai";
        }

        internal static class bk
        {
            public const string ai = "blo.bk.ai";
        }
    }
}
