/*
 * Turns one JSON value into an axis bound. Null gives null, and a positive number gives a
 * DateValueSettings that holds the number with dateMode left null. An object gives a
 * DateValueSettings with its fields applied, and any other kind of value raises a CannotMutate
 * conversion error.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NumericJsonConverter : CollectionJsonConverter<IAxisBound>
    {
        public NumericJsonConverter(bool optional) : base(optional)
        {
        }

        public override IAxisBound _fromJson(JsonElement value, ExpressionOptions context)
        {
            if (JsonElementReader.IsNull(value)) return null;
            if (JsonElementReader.IsNumber(value))
            {
                var num = JsonElementReader.GetNumber(value);
                if (!DoubleHelper.isNaN(num))
                {
                    if (num > 0) return new DateValueSettings(null, context.strictMode) { value = num, dateMode = null };
                }
                // Zero, negative numbers and NaN all end here and raise NotPositive; for example 0
                // or -3 is rejected, while 0.5 returns a bound.
                ThrowConversionError(value, context, ErrorCode.NotPositive);
                return null;
            }
            if (JsonElementReader.IsObject(value))
            {
                return OptionHelper.ApplyOption<DateValueSettings>(new DateValueSettings(null, context.strictMode), value, context);
            }
            ThrowConversionError(value, context, ErrorCode.CannotMutate);
            return null;
        }
    }
}
