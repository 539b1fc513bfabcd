/*
 * Clones a SeriesStyle into a new SelectionNodeStyle, carrying over the source's strict-mode flag
 * when it has one and its stored option JSON. It then copies the data point style fields through
 * the shared DataPointStyleOptionCloneMaker, and copies the value field, key and symbols directly.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SeriesStyleOptionCloner : ICloneFactory<global::SeriesStyle>
    {
        public global::SeriesStyle _cloneOf(global::SeriesStyle source)
        {
            // Sources that do not implement IStrictModeOption pass null as the flag.
            bool? strictMode = source is IStrictModeOption ? ((IStrictModeOption)source)._strictMode : default(bool?);
            JsonElement? json = default(JsonElement?);
            SelectionNodeStyle clone = new SelectionNodeStyle(json, strictMode);
            clone._setOption(source.option());
            this.CopyProperties(source, clone);
            return clone;
        }
        private void CopyProperties(global::SeriesStyle source, ILegendItemProperties target)
        {
            DataPointStyleOptionCloneMaker._dataPointStyleOptionCloneMaker._copyToInternal(source, target);
            target._setValueField(source.valueField);
            target._setKey(source.key);
            target._setSymbols(source.symbols);
        }

        public static readonly SeriesStyleOptionCloner _seriesStyleOptionCloneMarker = new SeriesStyleOptionCloner();
    }
}
