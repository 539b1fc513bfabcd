/*
 * Removes data items whose shape name repeats an earlier item's name, or whose shape content
 * contains neither of two decoded substrings, and reports each removal. Shape names are first
 * copied into a parallel list. The items are then walked from the end and spliced out of the
 * caller's list in place.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;
    using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;
    internal class ShapeNameValidator : ValidatorBase<List<ChartDataItem>>
    {
        public ShapeNameValidator(bool strictMode = true) : base(strictMode)
        {
        }

        public override List<ChartDataItem> validate(List<ChartDataItem> value, string property, object target)
        {
            // names is built once and never shrinks, so names at an index stays lined up with the
            // item at that index while later items are spliced away.
            List<string> names = new List<string>();
            foreach (ChartDataItem item in value)
            {
                List<string> list = names;
                string[] entries = new string[ChartDataLoader.GetIntValue(1)];
                entries[ChartDataLoader.GetIntValue(0)] = item.shape.name;
                ArrayExtensions.Push(list, entries);
            }
            for (int index = value.Count - ChartDataLoader.GetIntValue(1); index >= ChartDataLoader.GetIntValue(0); index -= ChartDataLoader.GetIntValue(1))
            {
                string content = ArrayExtensions.Get(value, index).shape.content;
                // Only the slice of names ending before this index is searched, so the first item
                // with a given name is kept and later repeats are removed. For names a, b, a, the
                // item in the last position is dropped.
                if (ArrayExtensions.indexOf(ArrayExtensions.slice(names, ChartDataLoader.GetIntValue(0), index), ArrayExtensions.Get(names, index)) >= ChartDataLoader.GetIntValue(0))
                {
                    this.ReportErrors(ArrayExtensions.Get(names, index), property, target, (ErrorCode)ChartDataLoader.GetIntValue(17));
                    ArrayExtensions.splice(value, new int?(index), new int?(ChartDataLoader.GetIntValue(1)));
                    continue;
                }
                // A null content is accepted. A non-null content is removed only when neither
                // substring appears in it.
                if (content != null && StringExtensions.indexOf(content, TextResources.DecodeText("", 62208)) < ChartDataLoader.GetIntValue(0) && StringExtensions.indexOf(content, TextResources.DecodeText("", 61607)) < ChartDataLoader.GetIntValue(0))
                {
                    this.ReportErrors(content, property, target, (ErrorCode)ChartDataLoader.GetIntValue(17));
                    ArrayExtensions.splice(value, new int?(index), new int?(ChartDataLoader.GetIntValue(1)));
                }
            }
            return value;
        }
    }
}
