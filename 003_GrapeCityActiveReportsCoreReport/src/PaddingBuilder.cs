/*
 * Builds a chart legend's padding as a MarginOptions, turning each supplied side into a pixel
 * value option and leaving omitted sides at whatever a new MarginOptions holds.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #region ChartPaddingOptions

    internal class PaddingBuilder
    {
        public static MarginOptions _buildPadding(double? l = null, double? t = null, double? r = null, double? b = null)
        {
            var res = new MarginOptions();
            // Each side is set only when its argument is non-null, so _buildPadding(t: 4) sets
            // just top to a 4-pixel value.
            if (l != null)
                res.left = ValueOptionFactory._pixelValueOption(l.Value);
            if (t != null)
                res.top = ValueOptionFactory._pixelValueOption(t.Value);
            if (r != null)
                res.right = ValueOptionFactory._pixelValueOption(r.Value);
            if (b != null)
                res.bottom = ValueOptionFactory._pixelValueOption(b.Value);

            return res;
        }
    }
        #endregion
}
