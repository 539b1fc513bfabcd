namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Names of the interfaces shapes answer in queryInterface (tokens made from their own names).
    /// </summary>
    internal static class IInterfaceName
    {
        public const string polygonShape = "IInterfaceName.polygonShape";

        public const string polylineShape = "IInterfaceName.polylineShape";

        public const string strokableShape = "IInterfaceName.strokableShape";
    }
}
