namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The axis modes the sankey plugin reads under this name: they are the options' axis modes.
    internal static class yz
    {
        public const GrapeCity.DataVisualization.Options.AxisMode normal = GrapeCity.DataVisualization.Options.AxisMode.Normal;
    }
}
