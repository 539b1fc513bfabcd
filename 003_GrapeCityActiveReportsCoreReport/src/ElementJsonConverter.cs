/*
 * Turns one JSON value into an animation option. Null or false gives no animation, true gives a
 * default Animation, and an object gives an Animation with the object's settings applied. Any
 * other kind of value raises a CannotMutate conversion error.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ElementJsonConverter : CollectionJsonConverter<IAnimation>
    {
        public ElementJsonConverter(bool optional) : base(optional)
        {
        }

        public override IAnimation _fromJson(JsonElement value, ExpressionOptions context)
        {
            if (JsonElementReader.IsNull(value)) return null;
            if (JsonElementReader.IsBoolean(value))
            {
                if (JsonElementReader.GetBoolean(value))
                {
                    // The Animation gets no base element, so only its defaults apply, and the
                    // context's strictMode is passed on.
                    return new Animation(null, context.strictMode);
                }
                return null;
            }
            if (JsonElementReader.IsObject(value))
            {
                return OptionHelper.ApplyOption<Animation>(new Animation(null, context.strictMode), value, context);
            }
            ThrowConversionError(value, context, ErrorCode.CannotMutate);
            return null;
        }
    }
}
