using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Style of a connecting line (a callout's line): the stroke of a style option and the lengths
    /// of its two segments.
    /// </summary>
    internal class LineStyle : StyleOption, IConnectingLine
    {
        [ValueConverter(typeof(NullableDoubleConverter), true, 0)]
        public double length { get; set; }

        [ValueConverter(typeof(NullableDoubleConverter), true, 0)]
        public double length2 { get; set; }

        public LineStyle(JsonElement? json = null, bool? strict = null) : base(null, strict)
        {
            _setOption(json);
            if (json != null)
            {
                OptionHelper.LoadOptions(this, json, strict);
            }
        }
    }
}
