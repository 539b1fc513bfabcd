namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Stand-in for a hidden interface name that views answer in queryInterface: the name is not shipped and
    // is not decoded; the constant is a stable token made from its own name.
    internal partial interface IInterfaceQuery
    {
        const string m31d3aec5931c61b9a023787c = "IInterfaceQuery.m31d3aec5931c61b9a023787c";
    }
}
