/*
 * Converts a JSON element into a Dimension like ValueOptionJsonConverter, but object input may
 * only use the Pixel or NumberPixelPercentageCalc types. Null and empty strings give null. Other
 * strings and numbers go to ValueOptionFactory with the four stored settings, and a null factory
 * result is a semantic error. An object needs a type that decodes to one of those two types and a
 * numeric value, which together become a LengthValue. Any other type, a non-numeric value, or an
 * element that is not a string, number or object goes to ThrowConversionError. There is no "--"
 * shortcut and no HeaderFooterWidthCalc path.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

#nullable disable warnings
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ValueOptionTypedJsonConverter : CollectionJsonConverter<Dimension>
    {
        /// <summary>
        /// Passed unchanged to both ValueOptionFactory parse methods; nothing else reads them.
        /// </summary>
        private readonly double? fromPercentInclusive;
        private readonly double? toPercentInclusive;
        private readonly bool handlePercentageFormat;
        private readonly bool handleDivisionByHundredBug;

        /// <summary>
        /// enableNaN goes only to the base converter, and the other arguments default to null or
        /// false.
        /// </summary>
        public ValueOptionTypedJsonConverter(
            bool enableNaN,
            double? fromPercentInclusive = null,
            double? toPercentInclusive = null,
            bool handlePercentageFormat = false,
            bool handleDivisionByHundredBug = false)
            : base(enableNaN)
        {
            this.fromPercentInclusive = fromPercentInclusive;
            this.toPercentInclusive = toPercentInclusive;
            this.handlePercentageFormat = handlePercentageFormat;
            this.handleDivisionByHundredBug = handleDivisionByHundredBug;
        }

        /// <summary>
        /// Checks null, string, number and object in that order and returns from the first matching
        /// branch. Each call to ThrowConversionError is followed by return null, so null is the
        /// result if that call returns.
        /// </summary>
        public override Dimension _fromJson(JsonElement json, ExpressionOptions context)
        {
            int num4;
            if (JsonElementReader.IsNull(new JsonElement?(json)))
            {
                num4 = 0;
            }
            else
            {
                num4 = 1;
            }
            if (num4 == 0)
            {
                return null;
            }
            int num5;
            if (JsonElementReader.IsString(json))
            {
                num5 = 0;
            }
            else
            {
                num5 = 1;
            }
            if (num5 == 0)
            {
                string value = JsonElementReader.GetText(json);
                int num6;
                // An empty string yields null with no error. Here "--" gets no special treatment
                // and goes to the factory like any other text.
                if (EnumHelpers._isNullOrEmptyString(value))
                {
                    num6 = 0;
                }
                else
                {
                    num6 = 1;
                }
                if (num6 == 0)
                {
                    return null;
                }
                // A null from the factory is reported as a semantic error on the whole element.
                Dimension figureWidthOption = ValueOptionFactory._parseStringPixelPercentageValueOption(value, new JsonElement?(json), this.fromPercentInclusive, this.toPercentInclusive, this.handlePercentageFormat, this.handleDivisionByHundredBug);
                int num7;
                if (figureWidthOption != null)
                {
                    num7 = 0;
                }
                else
                {
                    num7 = 1;
                }
                if (num7 == 0)
                {
                    return figureWidthOption;
                }
                this.ThrowConversionError(json, context, ErrorCode.E_semantic);
                return null;
            }
            else
            {
                int num8;
                if (JsonElementReader.IsNumber(json))
                {
                    num8 = 0;
                }
                else
                {
                    num8 = 1;
                }
                if (num8 == 0)
                {
                    // A JSON number is parsed by the factory in the same way, with the same error
                    // when the factory returns null.
                    Dimension figureWidthOption2 = ValueOptionFactory._parseNumberPixelPercentageValueOption(JsonElementReader.GetNumber(json), new JsonElement?(json), this.fromPercentInclusive, this.toPercentInclusive, this.handlePercentageFormat, this.handleDivisionByHundredBug);
                    int num9;
                    if (figureWidthOption2 != null)
                    {
                        num9 = 0;
                    }
                    else
                    {
                        num9 = 1;
                    }
                    if (num9 == 0)
                    {
                        return figureWidthOption2;
                    }
                    this.ThrowConversionError(json, context, ErrorCode.E_semantic);
                    return null;
                }
                else
                {
                    int num10;
                    if (JsonElementReader.IsObject(json))
                    {
                        num10 = 0;
                    }
                    else
                    {
                        num10 = 1;
                    }
                    if (num10 == 0)
                    {
                        int num11;
                        // A missing type, or a type that NullableIntJsonConverter reads as null,
                        // ends in null with no error, through the two returns after this block.
                        if (JsonElementReader.HasProperty(json, "type"))
                        {
                            num11 = 0;
                        }
                        else
                        {
                            num11 = 1;
                        }
                        if (num11 == 0)
                        {
                            JsonElement magicJson = JsonElementReader.GetProperty(json, "type");
                            int? magicRawOrNull = new NullableIntJsonConverter(this.strictMode, typeof(ValueOptionType), null)._fromJson(magicJson, context);
                            int num12;
                            if (magicRawOrNull.HasValue)
                            {
                                num12 = 0;
                            }
                            else
                            {
                                num12 = 1;
                            }
                            if (num12 == 0)
                            {
                                ValueOptionType magic = EnumHelpers._enumValueToEnum<ValueOptionType>(magicRawOrNull.Value, typeof(ValueOptionType));
                                int num13;
                                // Only Pixel and NumberPixelPercentageCalc pass. Any other decoded
                                // type, HeaderFooterWidthCalc included, is a semantic error on the
                                // type element.
                                if (magic == ValueOptionType.Pixel || magic == ValueOptionType.NumberPixelPercentageCalc)
                                {
                                    num13 = 0;
                                }
                                else
                                {
                                    num13 = 1;
                                }
                                if (num13 != 0)
                                {
                                    this.ThrowConversionError(magicJson, context, ErrorCode.E_semantic);
                                    return null;
                                }
                                int num14;
                                // A missing value property returns null.
                                if (JsonElementReader.HasProperty(json, "value"))
                                {
                                    num14 = 0;
                                }
                                else
                                {
                                    num14 = 1;
                                }
                                if (num14 == 0)
                                {
                                    JsonElement magicJson2 = JsonElementReader.GetProperty(json, "value");
                                    int num17;
                                    // An explicit JSON null as the value also returns null rather
                                    // than an error.
                                    if (JsonElementReader.IsNull(new JsonElement?(magicJson2)))
                                    {
                                        num17 = 0;
                                    }
                                    else
                                    {
                                        num17 = 1;
                                    }
                                    if (num17 == 0)
                                    {
                                        return null;
                                    }
                                    // The value is read through a NullableDoubleConverter created
                                    // with this converter's strictMode and E_type, so the handling
                                    // of strings and other kinds is up to that converter. A null
                                    // or NaN result falls through to the semantic error below.
                                    double? magicRawOrNull2 = new NullableDoubleConverter(this.strictMode, default(double?), false, ErrorCode.E_type)._fromJson(magicJson2, context);
                                    int num15;
                                    if (magicRawOrNull2.HasValue)
                                    {
                                        num15 = 0;
                                    }
                                    else
                                    {
                                        num15 = 1;
                                    }
                                    if (num15 == 0)
                                    {
                                        int num16;
                                        // For example, type Pixel with value 12 gives a
                                        // LengthValue of type Pixel and value 12, and the original
                                        // object is kept through _setOption.
                                        if (!double.IsNaN(magicRawOrNull2.Value))
                                        {
                                            num16 = 0;
                                        }
                                        else
                                        {
                                            num16 = 1;
                                        }
                                        if (num16 == 0)
                                        {
                                            LengthValue figureWidthOption3 = new LengthValue(null, context.strictMode);
                                            figureWidthOption3._setOption(new JsonElement?(json));
                                            figureWidthOption3.type = magic;
                                            figureWidthOption3.value = magicRawOrNull2.Value;
                                            return figureWidthOption3;
                                        }
                                    }
                                    // Reached when the double is null or NaN; the error points at
                                    // the value element.
                                    this.ThrowConversionError(magicJson2, context, ErrorCode.E_semantic);
                                    return null;
                                }
                                else
                                {
                                    return null;
                                }
                            }
                            // Reached when the type property decoded to null.
                            return null;
                        }
                        // Reached when the object has no type property.
                        return null;
                    }
                    // Any other JSON kind, such as an array or a boolean, is a semantic error on
                    // the whole element.
                    this.ThrowConversionError(json, context, ErrorCode.E_semantic);
                    return null;
                }
            }
        }
    }
}
