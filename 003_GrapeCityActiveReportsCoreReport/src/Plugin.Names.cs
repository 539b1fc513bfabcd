namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class Plugin
    {
        /// <summary>
        /// The name plugins answer in queryInterface (a token made from its own name).
        /// </summary>
        public const string type = "Plugin.type";
    }
}
