namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // The 2D chart's names that the legacy chart label plugin reads: its axis modes are the options' axis modes.
    internal static class Chart2D
    {
        internal static class AxisMode
        {
            public const GrapeCity.DataVisualization.Options.AxisMode BESTFITFREE = GrapeCity.DataVisualization.Options.AxisMode.BESTFITFREE;

            public const GrapeCity.DataVisualization.Options.AxisMode FREE = GrapeCity.DataVisualization.Options.AxisMode.FREE;
        }
    }
}
