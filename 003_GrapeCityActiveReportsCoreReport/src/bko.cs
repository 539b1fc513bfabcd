namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Stand-in for the part's hidden table of interface names that shapes answer in queryInterface. The names
    // are not shipped and none is decoded: each constant is a stable token made from its own name.
    internal static class bko
    {
        internal static class a
        {
            public const string i = "bko.a.i";

            public const string l = "bko.a.l";

            public const string q = "bko.a.q";
        }
    }
}
