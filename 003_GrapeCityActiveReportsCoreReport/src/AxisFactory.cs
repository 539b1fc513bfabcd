/*
 * Builds an axis options object with only its axis type set, leaving the JSON element and nullable
 * flag arguments at their defaults.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AxisFactory
    {
        public static IAxis2 _buildEmptyAxis(AxisType axisType)
        {
            return new AxisOptions(default(JsonElement?), default(bool?)) { type = axisType };
        }
    }
}
