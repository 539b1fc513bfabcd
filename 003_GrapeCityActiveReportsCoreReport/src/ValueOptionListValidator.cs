/*
 * Walks a dimension list in place and replaces any bad entry with a star value option built from a
 * loader value. An entry is bad when it is null, when its type is neither of two loader values, or
 * when its value is at or below a loader bound. Null entries are replaced without a report; the
 * other two cases are reported first.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;
    internal class ValueOptionListValidator : ValidatorBase<System.Collections.Generic.List<Dimension>>
    {
        public ValueOptionListValidator(bool strictMode = true) : base(strictMode)
        {
        }

        public override System.Collections.Generic.List<Dimension> validate(System.Collections.Generic.List<Dimension> value, string property, object target)
        {
            for (int index = ChartDataLoader.GetIntValue(0); index < value.Count; index += ChartDataLoader.GetIntValue(1))
            {
                if (ArrayExtensions.Get(value, index) == null)
                {
                    // Set replaces the entry at the same index, so the list length does not change
                    // and the loop keeps its position.
                    ArrayExtensions.Set(value, index, ValueOptionFactory._starValueOption(ChartDataLoader.GetDoubleValue(1), default));
                    continue;
                }
                // The type check runs before the value check, so an entry with a bad type is
                // reported only for its type.
                if ((int)ArrayExtensions.Get(value, index).type != ChartDataLoader.GetIntValue(27)
                    && (int)ArrayExtensions.Get(value, index).type != ChartDataLoader.GetIntValue(14))
                {
                    this.ReportErrors(ArrayExtensions.Get(value, index).type, property, target, (ErrorCode)ChartDataLoader.GetIntValue(17));
                    ArrayExtensions.Set(value, index, ValueOptionFactory._starValueOption(ChartDataLoader.GetDoubleValue(1), default));
                    continue;
                }
                if (ArrayExtensions.Get(value, index).value <= ChartDataLoader.GetDoubleValue(0))
                {
                    this.ReportErrors(ArrayExtensions.Get(value, index).value, property, target, (ErrorCode)ChartDataLoader.GetIntValue(17));
                    ArrayExtensions.Set(value, index, ValueOptionFactory._starValueOption(ChartDataLoader.GetDoubleValue(1), default));
                }
            }
            return value;
        }
    }
}
