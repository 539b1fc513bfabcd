/*
 * Represents a node in a tree of series categories over a data slice. Each node holds its own key,
 * its parent and a list of children, plus the field definitions and an optional aggregate store
 * passed in at construction. _getKeys walks from the node up through its parents to build the full
 * key path, root first, and caches it. queryInterface returns the node itself for one recognised
 * interface name and null for any other.
 */
using GrapeCity.ActiveReports.Core.Rdl;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class SeriesNodeGroup : SliceView, ICategoryModel, IKeyed<AggregateValue>, ITreeNode<ICategoryModel>, IDataItemsHost, IInterfaceQuery
    {
        private IValueStore<string, AggregateValue> aggregateValues;
        private List<IDataFieldDefinition> definitions;
        /// <summary>
        /// Built lazily by _getKeys and never reset, so later changes to the ancestors are not
        /// reflected.
        /// </summary>
        private List<AggregateValue> keys;
        /// <summary>
        /// Empty at construction. _getChildren returns this same list, so any additions made
        /// through it show up here.
        /// </summary>
        private readonly List<ICategoryModel> children;
        private readonly ICategoryModel parent;
        private AggregateValue keyValue;
        public IValueStore<string, AggregateValue> _aggregateValues
        {
            get
            {
                return aggregateValues;
            }
            private set
            {
                aggregateValues = value;
            }
        }
        public List<IDataFieldDefinition> _definitions
        {
            get
            {
                return definitions;
            }
            private set
            {
                definitions = value;
            }
        }
        public SeriesNodeGroup(AggregateValue key, ISlice slice, ICategoryModel parentNode, List<IDataFieldDefinition> fieldDefinitions, IValueStore<string, AggregateValue> aggregates = null) : base(slice)
        {
            this.Key = key;
            this._definitions = fieldDefinitions;
            this.parent = parentNode;
            this._aggregateValues = aggregates;
            this.children = new List<ICategoryModel>();
        }
        public List<AggregateValue> _getKeys()
        {
            ICategoryModel node;
            if (this.keys == null)
            {
                this.keys = new List<AggregateValue>();
                node = this;
                while (node != null)
                {
                    // Inserting at the front puts the root key first. For a chain of root A, child
                    // B and this node C, the result is [A, B, C].
                    this.keys.Insert(0, node.Key);
                    node = node._getParent();
                }
            }
            return this.keys;
        }
        public List<ICategoryModel> _getChildren()
        {
            return this.children;
        }
        public ICategoryModel _getParent()
        {
            return this.parent;
        }
        public AggregateValue Key
        {
            get
            {
                return this.keyValue;
            }
            private set
            {
                this.keyValue = value;
            }
        }
        public IInterfaceQuery queryInterface(string name)
        {
            // Compares against a decoded resource string. Any other name yields null.
            if (name == TextResources.DecodeText("", 63369))
            {
                return this; 
            }
            return null;
        }
    }
}
