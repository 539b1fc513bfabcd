namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The keys plugins answer in queryInterface: each is the name of the interface asked for.
    /// </summary>
    internal static class PluginInterfaceTypes
    {
        public const string CoordinateSystemDefinition = nameof(ICoordinateSystemDefinitionBuilder);
    }
}
