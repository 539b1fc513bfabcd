using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class PlotOption
    {
        /// <summary>A plot's configuration, read from its JSON when given (checked strictly when asked), else the defaults (one default data label).</summary>
        public PlotOption(JsonElement? json = null, bool? strictMode = null) : base(null, strictMode)
        {
            // The data labels start as the one default label the list's validator adds.
            text = new System.Collections.Generic.List<DataLabelOptions2>();
            if (json.HasValue)
                OptionHelper.LoadOptions(this, json, strictMode);
        }
    }
}
