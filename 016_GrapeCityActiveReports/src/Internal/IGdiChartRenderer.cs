namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The GDI renderer of chart controls.
    /// </summary>
    internal interface IGdiChartRenderer
    {
    }
}
