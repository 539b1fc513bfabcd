namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The name space policy providers answer in queryInterface (a token made from its own name).
    /// </summary>
    internal static class PiePlotSpacePolicyAllocator
    {
        public const string type = "PiePlotSpacePolicyAllocator.type";
    }
}
