namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The axis modes that the swapped floating bar label plugin reads under this name: the options' axis modes.
    internal static class abx
    {
        public const GrapeCity.DataVisualization.Options.AxisMode throughCenter = GrapeCity.DataVisualization.Options.AxisMode.throughCenter;

        public const GrapeCity.DataVisualization.Options.AxisMode stacked = GrapeCity.DataVisualization.Options.AxisMode.stacked;
    }
}
