using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class PlotOption
    {
        /// <summary>A plot's configuration, read from its JSON when given (checked strictly when asked), else the defaults.</summary>
        public PlotOption(JsonElement? json = null, bool? strictMode = null) : base(null, strictMode)
        {
            if (json.HasValue)
                OptionHelper.LoadOptions(this, json, strictMode);
        }
    }
}
