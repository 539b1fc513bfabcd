namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The name a point visibility policy answers in queryInterface (a token made from its own name).
    /// </summary>
    internal static class VisualUIObjectModule
    {
        public const string _name = "VisualUIObjectModule._name";
    }
}
