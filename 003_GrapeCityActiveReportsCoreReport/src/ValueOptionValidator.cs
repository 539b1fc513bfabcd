/*
 * Validates a Dimension by its type. One type passes unchanged. A second type passes only with a
 * value at or above a lower limit, and is otherwise replaced by a new percentage option built from
 * a loader value. Every other type is reported and becomes null, and null input returns null.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ValueOptionValidator : ValidatorBase<Dimension>
    {
        public ValueOptionValidator(bool strictMode = true) : base(strictMode)
        {
        }
        public override Dimension validate(Dimension value, string propertyName, object owner)
        {
            if (value == null)
            {
                return null;
            }
            if ((int)value.type == ChartDataLoader.GetIntValue(14))
            {
                return value;
            }
            if ((int)value.type == ChartDataLoader.GetIntValue(3))
            {
                if (value.value >= ChartDataLoader.GetDoubleValue(0))
                {
                    return value;
                }
                // Values of this type that fall below the limit are reported through
                // ValidateBounds before the replacement is returned, so the caller gets a usable
                // value instead of null.
                this.ValidateBounds(value, (byte)ChartDataLoader.GetIntValue(1) != 0, propertyName, owner, default(double?), default(double?));
                return ValueOptionFactory._percentageValueOption(ChartDataLoader.GetDoubleValue(1), default(JsonElement?));
            }
            this.ValidateBounds(value, (byte)ChartDataLoader.GetIntValue(0) != 0, propertyName, owner, default(double?), default(double?));
            return null;
        }
    }
}
