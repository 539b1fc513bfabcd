using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The legend style saved with a chart of the older definition: whether it shows, its layout and its styles.
    /// LegendStyles and LegacyLegendStyles copy it onto a plot's legend.
    /// </summary>
    internal class LegacyLegendStyle
    {
        public bool Hidden { get; set; }

        public Orientation Orientation { get; set; }

        public Position Position { get; set; }

        public Style Style { get; set; } = new Style();

        public Style TextStyle { get; set; } = new Style();

        public Style TitleStyle { get; set; } = new Style();
    }
}
