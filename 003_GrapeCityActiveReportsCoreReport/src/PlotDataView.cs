/*
 * Declares keyed items and the plot data built from data points. IPlotData, IDataPoint and
 * IPointsView all extend IDataItemsHost, so each exposes a list of object items and data slices.
 * Plot data adds its definition, its points and an _initialize step, while a point adds a values
 * dictionary, a _dataIndex, a filtered flag and an aggregate lookup per field and Aggregate.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IKeyed<T>
    {
        T Key { get; }
    }

    internal interface IDataItemsHost
    {
        System.Collections.Generic.List<object> _items { get; }

        ISlice _dataSlices { get; }
    }

    internal interface IPlotData : IDataItemsHost, IInterfaceQuery
    {
        IPlotDefinition2 _definition();

        System.Collections.Generic.List<IDataPoint> _points();

        void _initialize();
    }

    internal interface IDataPoint : IDataItemsHost, IInterfaceQuery
    {
        string additionalKind { get; set; }

        bool _filtered { get; set; }

        System.Collections.Generic.Dictionary<string, AggregateValue> Values();

        double _dataIndex { get; }

        AggregateValue _getAggregateValue(IFieldDefinition field, GrapeCity.DataVisualization.Options.Aggregate aggregate);
    }
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IPointsView : IDataItemsHost, IInterfaceQuery
    {
        System.Collections.Generic.List<IDataPoint> _points();

        IPlotData Plot2();

        bool _filtered { get; set; }
    }
}
