/*
 * Abstract data point over a slice that carries precomputed aggregates in a string-keyed value
 * store, plus a filtered flag. Aggregates are looked up by a name joining the aggregate's string
 * form, a separator text and the field name, with null when the store lacks that name. Changing
 * the filtered flag to a different value calls OnFilteredChanged, which subclasses may override.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Data point over a data slice with its aggregated values
	/// </summary>
	internal abstract class FilterableSliceView : SliceView, IDataPoint, IDataItemsHost, IInterfaceQuery
	{
		private readonly Dictionary<string, AggregateValue> values;
		private bool filtered;
		private IValueStore<string, AggregateValue> aggregateValues;
		private string additionalKindValue;
		public Dictionary<string, AggregateValue> Values() => values;

		public FilterableSliceView(ISlice data, IValueStore<string, AggregateValue> aggregates) : base(data)
		{
			// A null store is swapped for an empty one, so _getAggregateValue can call _has
			// without a null check.
			this.aggregateValues = aggregates is null ? new IValueStore<string, AggregateValue>() : aggregates;
			values = new Dictionary<string, AggregateValue>();
			filtered = (ChartDataLoader.GetIntValue(0) != 0);
		}

		/* accessors */
		public double _dataIndex
		{
			get
			{
				// An empty slice has no first index, so a fixed GetDoubleValue(26) result is
				// returned instead of reading _indexes.
				if (_dataSlices._length == ChartDataLoader.GetDoubleValue(0))
				{
					return ChartDataLoader.GetDoubleValue(26);
				}
				// Otherwise the data index is the _indexes entry at position GetIntValue(0).
				return ArrayExtensions.Get<int>(_dataSlices._indexes, ChartDataLoader.GetIntValue(0));
			}
		}

		/* public properties */
		public bool _filtered
		{
			get
			{
				return filtered;
			}
			set
			{
				// Assigning the current value again does nothing, so the callback fires only on
				// real changes.
				if (filtered != value)
				{
					filtered = value;
					OnFilteredChanged(value);
				}
			}
		}

		protected virtual void OnFilteredChanged(bool value)
		{ }

		/* public methods */
		public AggregateValue _getAggregateValue(IFieldDefinition field, GrapeCity.DataVisualization.Options.Aggregate aggregate)
		{
			string name = (ValueConverter.AggregateToString(aggregate) + TextResources.DecodeText("", 59276) + field.Name);
			// Checking _has first makes a missing name return null rather than depending on what
			// _get does for it.
			if (aggregateValues._has(name))
			{
				return aggregateValues._get(name);
			}
			return null;
		}

		public string additionalKind { get => additionalKindValue; set => additionalKindValue = value; }

		public virtual IInterfaceQuery queryInterface(string type)
		{
			return null;
		}
	}
}
