namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Stand-in for a hidden interface name that views answer in queryInterface: the name is not shipped and
    // is not decoded; the constant is a stable token made from its own name.
    internal partial interface IPlotAdditionView
    {
        const string m25d048904be32e2a5dea5466 = "IPlotAdditionView.m25d048904be32e2a5dea5466";
    }
}
