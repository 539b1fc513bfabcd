/*
 * Validates a list of Dimension values. First it enforces an optional maximum length, then it runs
 * each item through a RangeValueValidator that shares the given min and max. Items that are too
 * many are reported once as a group and dropped. Each remaining item is replaced in place by its
 * validated result.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{ 
	internal class ItemListValidator: ValidatorBase<List<Dimension>>
	{
		private readonly RangeValueValidator itemValidator;
		private readonly global::System.Nullable<int> maxCount;
		/// <summary>
		/// All three flags come from the same ChartDataLoader comparison, so excludeMin, excludeMax
		/// and positiveOnly always share one value.
		/// </summary>
		public ItemListValidator(global::System.Boolean strictMode, global::System.Nullable<global::System.Double> min = default(global::System.Nullable<global::System.Double>), global::System.Nullable<global::System.Double> max = default(global::System.Nullable<global::System.Double>), global::System.Nullable<global::System.Int32> maxCount = default(global::System.Nullable<global::System.Int32>)) : base(strictMode) { this.itemValidator = new RangeValueValidator(strictMode, min, max, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0); this.maxCount = maxCount; } 
		public override List<Dimension> validate(List<Dimension> items, global::System.String path, object owner)
		{
			// A null list passes through unchanged rather than raising an error.
			if(items == null)
			{
				return null;
			}
			// Comparing the int count with the nullable maxCount is lifted, and the HasValue check
			// makes the limit optional. For example, with maxCount 3 and 5 items, all 5 raw values
			// are reported and the list is cut to 3.
			if(maxCount.HasValue && items.Count > maxCount)
			{
				List<object> values = new List<object>();
				foreach(var item in items)
				{
					// The error lists the original option value when one is set, otherwise the
					// numeric value. Null entries are kept as nulls so positions still line up.
					if(item != null)
						ArrayExtensions.Push(values, new object[]{item.option().HasValue ? (object)item.option() : (object)item.value});
					else
						ArrayExtensions.Push<object>(values, null);
				}
				ReportErrors(values, path, owner, ErrorCode.ChartOption_Invalid_Array_Length_Not_Greater_Than);
				// Truncation comes after reporting, so the error shows the full list the user
				// gave.
				ArrayExtensions.splice(items, maxCount.Value, null);
			}
			for(global::System.Int32 i = ChartDataLoader.GetIntValue(0);
			i < items.Count;
			i += ChartDataLoader.GetIntValue(1)){
			// The item validator may return a corrected Dimension or null, and that result
			// replaces the item in the list.
			ArrayExtensions.Set(items, i, itemValidator.validate(ArrayExtensions.Get(items, i), path, owner));}
			return items;
		}
	}
}
