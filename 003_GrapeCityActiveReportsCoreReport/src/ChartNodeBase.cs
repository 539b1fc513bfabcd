/*
 * Holds one node of a chart value hierarchy: its display name, parent, child list, key and numeric
 * value. The constructor writes the raw aggregate into the node's value store under the value
 * field's name and keeps a numeric form of it, in which strings and negative numbers become null.
 * Subclasses supply path, depth, root and value-definition lookups. The summary value is computed
 * here from the child list on first request and then cached.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.Data;
using GrapeCity.ActiveReports.Core.Data.Extensions;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

    internal abstract class ChartNodeBase : FilterableSliceView, IHierarchyValueNode, IDataPoint, IDataItemsHost, IInterfaceQuery, ITreeNode<IHierarchyValueNode>, IKeyed<AggregateValue>
    {

        private readonly string name;

        private readonly IAggregatedValueEncoding valueEncoding;

        /// <summary>
        /// Numeric form of the raw value, fixed at construction; null for strings and negative
        /// numbers.
        /// </summary>
        private double? value;

        /// <summary>
        /// Cache for _getSummaryValue; a null result is not kept, so it is recomputed on the next
        /// call.
        /// </summary>
        private double? summaryValue;

        private readonly List<IHierarchyValueNode> children = new List<IHierarchyValueNode>();

        private readonly IHierarchyValueNode parent;

        private AggregateValue key;

        public abstract List<string> GetPath();
        public abstract string _valueDefinition();
        public abstract int _depth();
        public abstract IHierarchyRootNode GetRoot();

        public ChartNodeBase(string name, IHierarchyValueNode parent, IAggregatedValueEncoding valueEncoding, ISlice slice, AggregateValue keyValue, AggregateValue rawValue, IValueStore<string, AggregateValue> values) : base(slice, values)
        {
            this.name = name;
            this.parent = parent;
            this.valueEncoding = valueEncoding;
            Key = keyValue;
            // Runs after valueEncoding is assigned, because ApplyValue reads it to choose the
            // store key.
            value = ApplyValue(rawValue);
        }

        public string GetName()
        {
            return name;
        }

        public double? _value()
        {
            return value;
        }

        public double? _getSummaryValue()
        {
            if (!summaryValue.HasValue)
            {
                List<IHierarchyValueNode> childNodes = _getChildren();
                if (childNodes.Count <= 0)
                {
                    summaryValue = _value();
                }
                else
                {
                    // Sums child summaries and skips nulls, so children with 3, null and 5 give 8,
                    // and children that are all null give 0 rather than null; children added after
                    // the first call are not reflected.
                    summaryValue = 0;
                    foreach (IHierarchyValueNode child in childNodes)
                    {
                        double? childValue = child._getSummaryValue();
                        if (childValue.HasValue)
                        {
                            summaryValue += childValue;
                        }
                    }
                }
            }
            return summaryValue;
        }

        private double? ApplyValue(AggregateValue a)
        {
            if (valueEncoding != null)
            {
                // The raw aggregate, not the converted number, is stored, so the store keeps
                // values such as negatives that the node's own value drops.
                DictionaryExtensions.SetEntry(Values(), valueEncoding._getDataFieldDefinition()._dataField.Name, a);
            }
            return ToNumber(a);
        }

        private double? ToNumber(AggregateValue a)
        {
            if (DataValueConverter.IsStringValue(a))
            {
                return null;
            }
            if (DataValueConverter.IsDateTimeValue(a))
            {
                return ((ScriptDate)a).valueOf();
            }
            if (DataValueConverter.IsBooleanValue(a))
            {
                return DataValueConverter.ToBoolean(a) ? 1 : 0;
            }
            // Negative numbers count as missing, so -2 becomes null while 0 stays 0.
            if (DataValueConverter.IsNumberValue(a) && DataValueConverter.ToDouble(a) < 0.0)
            {
                return null;
            }
            return (double?)a;
        }

        public List<IHierarchyValueNode> _getChildren()
        {
            return children;
        }

        public IHierarchyValueNode _getParent()
        {
            return parent;
        }

        public AggregateValue Key
        {
            get
            {
                return key;
            }
            private set
            {
                key = value;
            }
        }

    }

}
