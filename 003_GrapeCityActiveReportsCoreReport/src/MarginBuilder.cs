/*
 * Builds a chart legend padding value from four optional side sizes. Only the sides passed as
 * non-null are written onto a freshly created PaddingOption.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class MarginBuilder
    {
        public static PaddingOption _buildMargin(double? left = default, double? top = default, double? right = default, double? bottom = default)
        {
            // Any side left null keeps whatever value the new PaddingOption starts with.
            PaddingOption margin = new PaddingOption(default(JsonElement?), default(bool?));
            if (left != null)
            {
                margin.left = left.Value;
            }
            
            if (top != null)
            {
                margin.top = top.Value;
            }
            
            if (right != null)
            {
                margin.right = right.Value;
            }

            if (bottom == null) return margin;

            margin.bottom = bottom.Value;
            return margin;
        }
    }
}
