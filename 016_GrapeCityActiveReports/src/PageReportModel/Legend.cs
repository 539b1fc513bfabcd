namespace GrapeCity.ActiveReports.PageReportModel
{
    /// <summary>
    /// The legend of a classic chart: whether it shows, how its items are laid out, where it stands, and its style.
    /// </summary>
    public class Legend
    {
        public bool Visible { get; set; }

        public LegendLayout Layout { get; set; }

        public LegendPosition Position { get; set; }

        public Style Style { get; set; } = new Style();
    }
}
