/*
 * Represents a non-root node of the chart hierarchy, whose path, depth and root are all derived by
 * walking up through its parent links.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal class DataNode : ChartNodeBase, IHierarchyDataNode, IHierarchyValueNode, IDataPoint, IDataItemsHost, IInterfaceQuery, ITreeNode<IHierarchyValueNode>, IKeyed<AggregateValue>
    {

        private List<string> path;

        public override List<string> GetPath()
        {
            if (path == null)
            {
                List<string> list = new List<string>();
                // Copies the parent's path and appends this node's key text, so key B under a
                // parent with path [A] gives [A, B]; a null key appends an empty string, and the
                // result is cached after the first call.
                ArrayExtensions.Push(list, ArrayExtensions.toArray(_getParent().GetPath()));
                ArrayExtensions.Push(list, new string[] { (Key == null) ? "" : Key.toString() });
                path = list;
            }
            return path;
        }

        public override string _valueDefinition()
        {
            return GetRoot().GetPlot()._hierarchicalPlotDefinition()._valueDefinition()._getIdentifier();
        }

        public override int _depth()
        {
            // Each level adds one to the parent's depth, so a direct child of the root has depth
            // 1.
            return _getParent()._depth() + 1;
        }

        public override IHierarchyRootNode GetRoot()
        {
            // Walks parent links until a RootNode is reached; a parent of any other type yields
            // null.
            IHierarchyValueNode a = _getParent();
            if (a is DataNode)
            {
                return (a as DataNode).GetRoot();
            }
            if (a is RootNode)
            {
                return (RootNode)a;
            }
            return null;
        }

        public DataNode(string name, IHierarchyValueNode parent, IAggregatedValueEncoding valueEncoding, ISlice slice, AggregateValue keyValue, AggregateValue rawValue, IValueStore<string, AggregateValue> values) : base(name, parent, valueEncoding, slice, keyValue, rawValue, values)
        {
        }

    }

}
