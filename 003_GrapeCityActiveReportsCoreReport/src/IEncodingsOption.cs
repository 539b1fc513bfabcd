using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IEncodingsOption
    {
        ISortOptions category { get; }
        List<IGroupSort> details { get; }
        ITypeOptions layout { get; }
        IGroupedItems color { get; }
        ColorEncoding lightness { get; }
        AggregateEncoding shape { get; }
        BinEncoding size { get; }
        List<IAggregateOnly> text { get; }
        List<IAggregateOnly> tooltip { get; }
        List<IFieldAggregate> values { get; }
    }
}
