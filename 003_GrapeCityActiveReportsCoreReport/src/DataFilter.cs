/*
 * Narrows an indexed data source to the indexes whose rows pass a filter definition, returning a
 * new source over the same underlying items. The public _filter builds a FilterContext holding
 * this filter and the source. The per-row check picks a built-in value or category filter, or
 * ValueFilter.Default, by the definition's type and name, and throws for unsupported types.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal partial class DataFilter
	{
		List<string> mFields;
		INamedTypedItem mFilterDefinition;
		PluginCollection mContext;

		public DataFilter(INamedTypedItem filterDefinition, List<string> fields, PluginCollection context)
		{
			mFilterDefinition = filterDefinition;
			mFields = fields;
			mContext = context;
		}

		public IndexedDataSource _filter(IndexedDataSource dataSlice)
		{
			var context = new FilterContext();
			context.owner = this;
			context.source = dataSlice;

			// With no definition or no field names the input source is returned unchanged, so
			// nothing is filtered out.
			if ((mFilterDefinition != null) && (mFields.Count > 0))
			{
				var indexes = ArrayExtensions.filter
				(
					ArrayExtensions.slice(context.source._indexes),
					context.IsMatch
				);

				return new IndexedDataSource(context.source._itemsDataSource, indexes);
			}

			return context.source;
		}

		private bool _filter(object data, string name)
		{
			var value = DataValueReader._dataValue(data, name);
			if (mFilterDefinition.Type == Filter.Type.BuiltIn)
			{
				if (mFilterDefinition.Name == Filter.Name.Modify.ToString())
				{
					var builtInFilter = ValueFilterBuilders._defaultBuildInFilterBuilders()._filter(null, mContext);
					if (builtInFilter != null)
					{
						return builtInFilter.filter(data, name);
					}
				}
				else if (mFilterDefinition.Name == Filter.Name.UserModify.ToString())
				{
					var builtInFilter = CategoryFilterBuilders._defaultBuildInFilterBuilders()._filter(null, mContext);
					if (builtInFilter != null)
					{
						return builtInFilter.filter(data, name);
					}

				}
				// Keeps the row whenever its value is not null, which also covers the case where
				// no built-in filter is produced.
				return value != null;
			}
			else if (mFilterDefinition.Type == Filter.Type.Internal)
			{
				return ValueFilter.Default.filter(data, name);
			}
			else
			{
				throw new ChartTypeException(DataVisualization.Chart.ErrorCode.FilterNotSupported);
			}
		}

		private sealed partial class FilterContext
		{
			public DataFilter owner;
			public IndexedDataSource source;
		}
	}
}
