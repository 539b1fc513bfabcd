namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A fill by a pattern: the pattern's items drawn in a color.
    /// </summary>
    internal interface IColorFillOptions : IColorOption
    {
        IColorOption color { get; }
        System.Collections.Generic.List<global::IPatternItem> pattern { get; }
    }
}
