/*
 * Builds color pattern options with no option element passed to the base; values are loaded from
 * the JSON element only when one is given, honouring the strict mode.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class ColorPatternOptions
    {
        public ColorPatternOptions(JsonElement? json = null, bool? strictMode = null)
            : base(null, strictMode)
        {
            if (json.HasValue)
            {
                OptionHelper.LoadOptions<ColorPatternOptions>(this, json, strictMode);
            }
        }
    }
}
