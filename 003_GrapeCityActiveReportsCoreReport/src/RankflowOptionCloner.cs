/*
 * Clones a rankflow plot config. It creates a new size-options object that keeps the source's
 * strict-mode flag, copies the text options and the rankflow label properties, and then attaches
 * the source's raw JSON option. A shared static instance is kept for reuse.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RankflowOptionCloner : ICloneFactory<RankflowPlotConfig>
    {
        public RankflowPlotConfig _cloneOf(RankflowPlotConfig source)
        {
            System.Nullable<System.Text.Json.JsonElement> option = default;
            var strictMode = (source is IStrictModeOption) ? ((IStrictModeOption)source)._strictMode : default(System.Nullable<bool>);
            // The clone starts with no JSON option; the source option is attached only after all
            // properties are copied.
            var clone = new ChartSizeOptions(option, strictMode);
            _copyToInternal(source, clone);
            clone._setOption(source.option());
            return clone;
        }

        public void _copyToInternal(RankflowPlotConfig source, IRankflowLabelProperties target)
        {
            // The shared text options are copied first, then the null-label flag, width and
            // height.
            PlotConfigTextOptionCloner._plotConfigTextOptionCloneMarker._copyToInternal(source, target);
            target._setShowNullRankflowLabel(source.showNullRankflowLabel);
            target._setWidth(source.width);
            target._setHeight(source.height);
        }

        public static readonly RankflowOptionCloner _rankflowPlotConfigTextOptionCloneMarker = new RankflowOptionCloner();
    }
}
