namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The intervals of the axis interval plugin's arguments: every n-th major tick, minor tick and label stays
    /// visible (1, the default, keeps them all).
    /// </summary>
    internal class AxisInterval : OptionBase, IAxisIntervals, IChartOption
    {
        public double majorTickInterval { get; set; } = 1;

        public double minorTickInterval { get; set; } = 1;

        public double labelInterval { get; set; } = 1;

        public AxisInterval(System.Text.Json.JsonElement? json = default, bool? strictMode = default) : base(default(System.Text.Json.JsonElement?), strictMode)
        {
            if (json.HasValue)
                OptionHelper.LoadOptions<AxisInterval>(this, json, strictMode);
        }
    }
}
