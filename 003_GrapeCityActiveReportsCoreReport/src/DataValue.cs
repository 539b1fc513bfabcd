/*
 * Declares a data tree node keyed by an AggregateValue that, like a plain slice source, exposes a
 * string-keyed AggregateValue store and data slices, and that also lists its field definitions.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IDataNode : ITreeNode<IDataNode>, IKeyed<AggregateValue>
    {
        IValueStore<string, AggregateValue> Item
        {
            get;
        }

        ISlice _dataSlices
        {
            get;
        }

        System.Collections.Generic.List<IDataFieldDefinition> definitions
        {
            get;
        }
    }

    internal interface IDataSliceSource
    {
        IValueStore<string, AggregateValue> Item
        {
            get;
        }

        ISlice _dataSlices
        {
            get;
        }
    }
}
