namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A plugin the chart renderer registers for its charts. Like <see cref="TitleElement"/>, what it provides is named
    /// only by the hidden plugin type strings of the part, so it answers only as a plugin.
    /// </summary>
    internal class SeriesElement : TitleElement
    {
        public SeriesElement() : base(nameof(SeriesElement))
        {
        }
    }
}
