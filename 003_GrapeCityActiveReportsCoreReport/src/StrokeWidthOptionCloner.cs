/*
 * Clones an IMargins into a new Margins object. It keeps the source's strict-mode flag when
 * available and its stored option JSON, then copies the four sides.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class StrokeWidthOptionCloner : ICloneFactory<IMargins>
    {
        public IMargins _cloneOf(IMargins source)
        {
            bool? strictMode = source is IStrictModeOption ? ((IStrictModeOption)source)._strictMode : default(bool?);
            Margins clone = new Margins(default(JsonElement?), strictMode);
            // The option is applied first, so the side values are assigned after it.
            clone._setOption(source.option());
            clone.left = source.left;
            clone.top = source.top;
            clone.right = source.right;
            clone.bottom = source.bottom;
            return clone;
        }

        public static readonly StrokeWidthOptionCloner _strokeWidthOptionCloneMarker = new StrokeWidthOptionCloner();
    }
}
