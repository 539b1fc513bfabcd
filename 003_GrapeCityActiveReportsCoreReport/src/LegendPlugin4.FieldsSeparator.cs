namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class LegendPlugin4
    {
        /// <summary>
        /// Several fields (and their labels) are named in one string, separated by commas, as the other legend plugins
        /// split them.
        /// </summary>
        private const string FIELDS_SEPARATOR = ",";
    }
}
