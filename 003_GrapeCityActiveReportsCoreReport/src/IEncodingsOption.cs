/*
 * Encoding options: category sorting, details, layout, color, backgroundColor, lightness, shape,
 * size, text, tooltip and values. Only details, color, shape, size and values have setters; text
 * and tooltip are get-only lists whose contents can still be changed through the returned list.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IEncodingsOption
    {
        ISortOptions category { get; }
        List<IGroupSort> details { get; set; }
        ITypeOptions layout { get; }
        IGroupedItems color { get; set; }
        IAggregateSort backgroundColor { get; }
        ColorEncoding lightness { get; }
        AggregateEncoding shape { get; set; }
        BinEncoding size { get; set; }
        List<IAggregateOnly> text { get; }
        List<IAggregateOnly> tooltip { get; }
        List<IFieldAggregate> values { get; set; }
    }
}
