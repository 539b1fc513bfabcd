namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The pattern fill under the name most of the part's files give it.
    /// </summary>
    internal interface PatternFill2 : IColorFillOptions
    {
    }
}
