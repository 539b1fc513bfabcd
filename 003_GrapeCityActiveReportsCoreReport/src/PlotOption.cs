using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class PlotOption
    {
        /// <summary>
        /// A plot's configuration, read from the given JSON when there is one.
        /// </summary>
        public PlotOption(JsonElement? json = null, bool? strictMode = null) : base(null, strictMode)
        {
            if (json.HasValue)
            {
                OptionHelper.LoadOptions(this, json, strictMode);
            }
        }
    }
}
