/*
 * Converts a JSON element into a Dimension, accepting null, a string, a number, or an object with
 * type and value properties. Strings and numbers are handed to ValueOptionFactory together with
 * the four settings captured by the constructor. Objects are decoded here into a LengthValue whose
 * type comes from the type property. The string "--" and objects of type HeaderFooterWidthCalc
 * both produce a HeaderFooterWidthCalc length with value 0. Input that cannot be converted goes to
 * ThrowConversionError with E_semantic, while null, empty or incomplete input yields null with no
 * error.
 */
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

#nullable disable warnings
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ValueOptionJsonConverter : CollectionJsonConverter<Dimension>
    {
        /// <summary>
        /// The four settings are stored unchanged and passed, in this order, to both
        /// ValueOptionFactory parse methods. This class does not read them anywhere else.
        /// </summary>
        private readonly double? fromPercentInclusive;
        private readonly double? toPercentInclusive;
        private readonly bool handlePercentageFormat;
        private readonly bool handleDivisionByHundredBug;

        /// <summary>
        /// enableNaN goes only to the base CollectionJsonConverter. Every other argument defaults
        /// to null or false when omitted.
        /// </summary>
        public ValueOptionJsonConverter(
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
        /// Tries the JSON kinds in a fixed order (null, string, number, object) and returns from
        /// the first match, so each element takes exactly one branch. Every path that calls
        /// ThrowConversionError then returns null, so if that call returns instead of throwing, the
        /// caller sees null just as for missing input.
        /// </summary>
        public override Dimension _fromJson(JsonElement json, ExpressionOptions context)
        {
            int num3;
            // A JSON null means no dimension and is not an error.
            if (JsonElementReader.IsNull(new JsonElement?(json)))
            {
                num3 = 0;
            }
            else
            {
                num3 = 1;
            }
            if (num3 == 0)
            {
                return null;
            }
            int num4;
            if (JsonElementReader.IsString(json))
            {
                num4 = 0;
            }
            else
            {
                num4 = 1;
            }
            if (num4 == 0)
            {
                string value = JsonElementReader.GetText(json);
                int num5;
                // An empty string is treated like null and returns with no error.
                if (EnumHelpers._isNullOrEmptyString(value))
                {
                    num5 = 0;
                }
                else
                {
                    num5 = 1;
                }
                if (num5 == 0)
                {
                    return null;
                }
                int num6;
                // The literal "--" is matched exactly before any parsing. It yields a
                // HeaderFooterWidthCalc length with value 0 that also keeps the original JSON
                // through _setOption.
                if (value == "--")
                {
                    num6 = 0;
                }
                else
                {
                    num6 = 1;
                }
                if (num6 == 0)
                {
                    LengthValue numberOption = new LengthValue(null, context.strictMode);
                    numberOption._setOption(new JsonElement?(json));
                    numberOption.type = ValueOptionType.HeaderFooterWidthCalc;
                    numberOption.value = 0.0;
                    return numberOption;
                }
                // Any other string is left to the factory. A null result means the text was not
                // accepted, and it is reported as a semantic error on the whole element.
                Dimension parseSpecialExpressionsAsNumberPixelPercentageValueOption = ValueOptionFactory._parseStringPixelPercentageValueOption(value, new JsonElement?(json), this.fromPercentInclusive, this.toPercentInclusive, this.handlePercentageFormat, this.handleDivisionByHundredBug);
                int num7;
                if (parseSpecialExpressionsAsNumberPixelPercentageValueOption != null)
                {
                    num7 = 0;
                }
                else
                {
                    num7 = 1;
                }
                if (num7 == 0)
                {
                    return parseSpecialExpressionsAsNumberPixelPercentageValueOption;
                }
                this.ThrowConversionError(json, context, ErrorCode.E_semantic);
                return null;
            }
            else
            {
                int num8;
                // A JSON number takes the same factory route through its numeric form, and a null
                // result is reported the same way.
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
                    Dimension parseSpecialExpressionsAsNumberPixelPercentageValueOption = ValueOptionFactory._parseNumberPixelPercentageValueOption(JsonElementReader.GetNumber(json), new JsonElement?(json), this.fromPercentInclusive, this.toPercentInclusive, this.handlePercentageFormat, this.handleDivisionByHundredBug);
                    int num9;
                    if (parseSpecialExpressionsAsNumberPixelPercentageValueOption != null)
                    {
                        num9 = 0;
                    }
                    else
                    {
                        num9 = 1;
                    }
                    if (num9 == 0)
                    {
                        return parseSpecialExpressionsAsNumberPixelPercentageValueOption;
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
                        int num14;
                        // An object without a type property yields null, not an error.
                        if (JsonElementReader.HasProperty(json, "type"))
                        {
                            num14 = 0;
                        }
                        else
                        {
                            num14 = 1;
                        }
                        if (num14 == 0)
                        {
                            JsonElement typeJson = JsonElementReader.GetProperty(json, "type");
                            // The type is read with a NullableIntJsonConverter over
                            // ValueOptionType using this converter's strictMode, while the
                            // LengthValue results below take context.strictMode. A type that reads
                            // as null returns null with no error.
                            int? magicRawOrNull = new NullableIntJsonConverter(this.strictMode, typeof(ValueOptionType), null)._fromJson(typeJson, context);
                            int num15;
                            if (magicRawOrNull.HasValue)
                            {
                                num15 = 0;
                            }
                            else
                            {
                                num15 = 1;
                            }
                            if (num15 == 0)
                            {
                                // Pixel and NumberPixelPercentageCalc share one path: the numeric
                                // value is stored under the decoded type.
                                ValueOptionType valueOptionType = EnumHelpers._enumValueToEnum<ValueOptionType>(magicRawOrNull.Value, typeof(ValueOptionType));
                                int num17;
                                if (valueOptionType == ValueOptionType.Pixel || valueOptionType == ValueOptionType.NumberPixelPercentageCalc)
                                {
                                    num17 = 0;
                                }
                                else
                                {
                                    num17 = 1;
                                }
                                if (num17 == 0)
                                {
                                    int num16;
                                    // A missing value property returns null. A present one is read
                                    // by ParseNumber, which turns any kind other than a string or
                                    // number into NaN.
                                    if (JsonElementReader.HasProperty(json, "value"))
                                    {
                                        num16 = 0;
                                    }
                                    else
                                    {
                                        num16 = 1;
                                    }
                                    if (num16 == 0)
                                    {
                                        JsonElement valueJson = JsonElementReader.GetProperty(json, "value");
                                        double value = this.ParseNumber(valueJson);
                                        int num18;
                                        // Only a non-NaN number is accepted. For example, type
                                        // Pixel with the JSON number 12 as value yields a
                                        // LengthValue of type Pixel and value 12, while a boolean
                                        // or array value gives NaN and a semantic error on the
                                        // value element.
                                        if (!double.IsNaN(value))
                                        {
                                            num18 = 0;
                                        }
                                        else
                                        {
                                            num18 = 1;
                                        }
                                        if (num18 == 0)
                                        {
                                            LengthValue returnValue = new LengthValue(null, context.strictMode);
                                            returnValue._setOption(new JsonElement?(json));
                                            returnValue.type = valueOptionType;
                                            returnValue.value = value;
                                            return returnValue;
                                        }
                                        this.ThrowConversionError(valueJson, context, ErrorCode.E_semantic);
                                        return null;
                                    }
                                    else
                                    {
                                        return null;
                                    }
                                }
                                else
                                {
                                    int num19;
                                    // For HeaderFooterWidthCalc, the value must resolve to a
                                    // HeaderFooterWidthOptionType. That value is only checked here
                                    // and is not stored: value is always 0, though the whole
                                    // object is kept through _setOption.
                                    if (valueOptionType == ValueOptionType.HeaderFooterWidthCalc)
                                    {
                                        num19 = 0;
                                    }
                                    else
                                    {
                                        num19 = 1;
                                    }
                                    if (num19 == 0)
                                    {
                                        int num20;
                                        if (JsonElementReader.HasProperty(json, "value"))
                                        {
                                            num20 = 0;
                                        }
                                        else
                                        {
                                            num20 = 1;
                                        }
                                        if (num20 == 0)
                                        {
                                            JsonElement json2 = JsonElementReader.GetProperty(json, "value");
                                            int? valueRawOrNull = ScriptOperators._toEnumValueOrNull(json2, typeof(HeaderFooterWidthOptionType));
                                            int num21;
                                            if (valueRawOrNull.HasValue)
                                            {
                                                num21 = 0;
                                            }
                                            else
                                            {
                                                num21 = 1;
                                            }
                                            if (num21 == 0)
                                            {
                                                LengthValue returnValue2 = new LengthValue(null, context.strictMode);
                                                returnValue2._setOption(new JsonElement?(json));
                                                returnValue2.type = ValueOptionType.HeaderFooterWidthCalc;
                                                returnValue2.value = 0.0;
                                                return returnValue2;
                                            }
                                            // A value that does not resolve to a
                                            // HeaderFooterWidthOptionType is reported on the value
                                            // element.
                                            this.ThrowConversionError(json2, context, ErrorCode.E_semantic);
                                            return null;
                                        }
                                        else
                                        {
                                            // As with the numeric types, a missing value property
                                            // returns null.
                                            return null;
                                        }
                                    }
                                    else
                                    {
                                        // Any other decoded type is rejected, and the error points
                                        // at the type element.
                                        this.ThrowConversionError(typeJson, context, ErrorCode.E_semantic);
                                        return null;
                                    }
                                }
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        // Any remaining kind, such as an array or a boolean, goes to a semantic
                        // error on the whole element.
                        this.ThrowConversionError(json, context, ErrorCode.E_semantic);
                        return null;
                    }
                }
            }
        }

        /// <summary>
        /// Reads a number from a JSON string through DoubleHelper.parseFloat, or from a JSON number
        /// directly. Every other kind returns NaN, which _fromJson treats as a rejection. Because
        /// strings are parsed rather than refused, a quoted value is accepted wherever a number is.
        /// </summary>
        private double ParseNumber(JsonElement magicJson)
        {
            int num2;
            if (JsonElementReader.IsString(magicJson))
            {
                num2 = 0;
            }
            else
            {
                num2 = 1;
            }
            if (num2 == 0)
            {
                return DoubleHelper.parseFloat(JsonElementReader.GetText(magicJson));
            }
            int num3;
            if (JsonElementReader.IsNumber(magicJson))
            {
                num3 = 0;
            }
            else
            {
                num3 = 1;
            }
            if (num3 == 0)
            {
                return JsonElementReader.GetNumber(magicJson);
            }
            return double.NaN;
        }
    }
}
