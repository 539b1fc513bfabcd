namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Stand-in for the GDI renderer of chart controls, which nothing in this library calls: it does nothing.
    /// </summary>
    internal sealed class GdiChartRenderer : IGdiChartRenderer
    {
    }
}
