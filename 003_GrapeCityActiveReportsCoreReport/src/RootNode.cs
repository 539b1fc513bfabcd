/*
 * Represents the top of the chart hierarchy: it links the tree to its plot, reports an empty path
 * and depth 0, and returns itself as root, so upward lookups from DataNodes end here.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal class RootNode : ChartNodeBase, IHierarchyRootNode, IHierarchyValueNode, IDataPoint, IDataItemsHost, IInterfaceQuery, ITreeNode<IHierarchyValueNode>, IKeyed<AggregateValue>
    {

        private readonly IHierarchicalPlot plot;

        private IMarkerStyle style;

        public override List<string> GetPath()
        {
            // A new empty list on each call, so a depth-1 DataNode's path holds only its own key.
            return new List<string>();
        }

        public override string _valueDefinition()
        {
            return GetPlot()._hierarchicalPlotDefinition()._valueDefinition()._getIdentifier();
        }

        public override int _depth()
        {
            return 0;
        }

        public override IHierarchyRootNode GetRoot()
        {
            return this;
        }

        public IHierarchicalPlot GetPlot()
        {
            return plot;
        }

        public IMarkerStyle _style()
        {
            // The style is produced by the clone maker from the plot definition's configured style
            // on first use and then cached, so each later call returns the same object.
            if (style == null)
            {
                style = DataPointStyleOptionCloneMaker._dataPointStyleOptionCloneMaker._cloneOf(GetPlot()._definition()._plotConfigOption.style);
            }
            return style;
        }

        public RootNode(IHierarchicalPlot plot, string name, IHierarchyValueNode parent, IAggregatedValueEncoding valueEncoding, ISlice slice, AggregateValue keyValue, AggregateValue rawValue, IValueStore<string, AggregateValue> values) : base(name, parent, valueEncoding, slice, keyValue, rawValue, values)
        {
            this.plot = plot;
        }

    }

}
