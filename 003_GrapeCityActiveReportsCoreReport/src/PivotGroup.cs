/*
 * Represents one node of a grouping tree: a key value, the slice of rows in the group, a link to
 * the parent node and a list of child nodes. It also carries a string-keyed store that PivotQuery
 * fills with aggregate and select results for the group.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Data;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class PivotGroup : IDataNode, ITreeNode<IDataNode>, IKeyed<AggregateValue>
	{
		private AggregateValue mKey;
		private IValueStore<string, AggregateValue> mItem;
		private List<IDataFieldDefinition> mDefinitions;
		private readonly IndexedDataSource mDataSlices;
		private readonly List<IDataNode> mChildren;
		private readonly IDataNode mParent;

		public AggregateValue Key
		{
			get { return mKey; }
			private set { mKey = value; }
		}
		public IValueStore<string, AggregateValue> Item
		{
			get { return mItem; }
			private set { mItem = value; }
		}
		public List<IDataFieldDefinition> definitions
		{
			get { return mDefinitions; }
			private set { mDefinitions = value; }
		}

		public PivotGroup(AggregateValue key, IndexedDataSource dataSlices, IDataNode parent, List<IDataFieldDefinition> fieldDefinitions)
		{
			Key = key;
			mDataSlices = dataSlices;
			Item = new IValueStore<string, AggregateValue>();
			definitions = fieldDefinitions;
			// The children list starts empty and is handed out by reference through _getChildren,
			// so it is filled from outside this class.
			mChildren = new List<IDataNode>();
			mParent = parent;
		}

		public ISlice _dataSlices
		{
			get { return mDataSlices; }
		}
		public List<IDataNode> _getChildren()
		{
			return mChildren;
		}
		public IDataNode _getParent()
		{
			return mParent;
		}
		public IndexedDataSource _getDataSlices()
		{
			return mDataSlices;
		}
	}
}
