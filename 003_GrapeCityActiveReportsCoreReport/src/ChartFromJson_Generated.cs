/*
 * Converts System.Text.Json elements into chart option objects: funnel steps, border and corner
 * radii, colour gradient stops, concatenation settings and padding thickness. Most `_fromJson`
 * overrides branch on the JSON kind (null, boolean, string, number, array or object). They build
 * the option directly from shorthand values, or hand object input to `OptionHelper.ApplyOption` on
 * a freshly created option. Each new option receives `options.strictMode`, and some branches also
 * check `IsStrict(options)` and throw `ChartException2` themselves. Unsupported kinds go to the
 * base class's `ThrowConversionError`, and if that call returns, null is returned.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Produces `IBinSteps` from null, a boolean or an object. Any other kind is reported as a
    /// conversion error.
    /// </summary>
    internal class StepsJsonConverter : CollectionJsonConverter<IBinSteps>
    {
        public StepsJsonConverter(bool isStrict) : base(isStrict)
        {
        }

        public override IBinSteps _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json) == true)
            {
                return null;
            }

            // Boolean shorthand: false gives the same null result as JSON null, and true gives
            // steps with no explicit values.
            if (JsonElementReader.IsBoolean(json) == true)
            {
                if (JsonElementReader.GetBoolean(json) == false)
                {
                    return null;
                }

                // The steps list is assigned empty rather than left null, so a `true` value yields
                // a `FunnelSteps` whose `steps` collection has zero entries.
                List<double> steps = new List<double>();
                JsonElement? obj = default(JsonElement?);

                return new FunnelSteps(obj, options.strictMode)
                {
                    steps = steps
                };
            }

            if (JsonElementReader.IsObject(json) == true)
            {
                JsonElement? obj = default(JsonElement?);

                // Object input: `ApplyOption` fills a new `FunnelSteps` from the element's
                // properties, with `options` passed through.
                return OptionHelper.ApplyOption<FunnelSteps>(new FunnelSteps(obj, options.strictMode), json, options);
            }

            // Strings, numbers and arrays reach this point; if `ThrowConversionError` returns
            // instead of throwing, the caller gets null.
            ThrowConversionError(json, options, (ErrorCode)ChartDataLoader.GetIntValue(17));

            return null;
        }
    }

    /// <summary>
    /// Produces a `RadiusOptions2` that holds separate horizontal and vertical corner sets, from
    /// null, a comma-separated string, a number or an object.
    /// </summary>
    internal class BorderRadiusJsonConverter : CollectionJsonConverter<ICornerRadius>
    {
        public BorderRadiusJsonConverter(bool isStrict) : base(isStrict)
        {
        }

        public override ICornerRadius _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json) == true)
            {
                return null;
            }

            if (JsonElementReader.IsString(json) == true)
            {
                // The comma splits the text into a horizontal part and an optional vertical part.
                // For example, "a, b" gives two parts, with "a" parsed for horizontal corners and
                // "b" for vertical ones.
                List<string> parts = StringExtensions.split(JsonElementReader.GetText(json), ",", ChartDataLoader.GetDoubleValue(16));

                if (parts.Count == 1)
                {
                    // With a single part, both axes are parsed from part 0, so the horizontal and
                    // vertical corner sets carry the same values.
                    List<Dimension> horizontal = ValueOptionParser._parseString(ArrayExtensions.Get(parts, 0));
                    List<Dimension> vertical = ValueOptionParser._parseString(ArrayExtensions.Get(parts, 0));

                    // A null inside a parsed list marks a token that could not be read. Here it is
                    // reported through `ThrowConversionError`, and if that returns, construction
                    // carries on with the null entries.
                    if (ArrayExtensions.indexOf<Dimension>(horizontal, null) >= 0 || ArrayExtensions.indexOf<Dimension>(vertical, null) >= 0)
                    {
                        ThrowConversionError(json, options, (ErrorCode)ChartDataLoader.GetIntValue(17));
                    }

                    RadiusOptions2 radius = new RadiusOptions2(null, options.strictMode);
                    CornerRadii horizontalCorners = new CornerRadii(null, options.strictMode);
                    // List positions 0 to 3 map in order to top-left, top-right, bottom-left and
                    // bottom-right, and the vertical set below uses the same order.
                    horizontalCorners.topLeft = ArrayExtensions.Get(horizontal, 0);
                    horizontalCorners.topRight = ArrayExtensions.Get(horizontal, 1);
                    horizontalCorners.bottomLeft = ArrayExtensions.Get(horizontal, 2);
                    horizontalCorners.bottomRight = ArrayExtensions.Get(horizontal, 3);
                    CornerRadii verticalCorners = new CornerRadii(null, options.strictMode);
                    verticalCorners.topLeft = ArrayExtensions.Get(vertical, 0);
                    verticalCorners.topRight = ArrayExtensions.Get(vertical, 1);
                    verticalCorners.bottomLeft = ArrayExtensions.Get(vertical, 2);
                    verticalCorners.bottomRight = ArrayExtensions.Get(vertical, 3);
                    radius.horizontalRadius = horizontalCorners;
                    radius.verticalRadius = verticalCorners;
                    return radius;
                }

                // With two parts, part 0 supplies the horizontal radii and part 1 the vertical
                // radii.
                if (parts.Count == 2)
                {
                    List<Dimension> horizontal = ValueOptionParser._parseString(ArrayExtensions.Get(parts, 0));
                    List<Dimension> vertical = ValueOptionParser._parseString(ArrayExtensions.Get(parts, 1));

                    // Each axis is checked on its own, so `ChartException2` carries the exact part
                    // text that failed. Outside strict mode, the null entries are stored as they
                    // are.
                    if (ArrayExtensions.indexOf<Dimension>(horizontal, null) >= 0 && IsStrict(options))
                    {
                        throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(17), ArrayExtensions.Get(parts, 0));
                    }

                    if (ArrayExtensions.indexOf<Dimension>(vertical, null) >= 0 && IsStrict(options))
                    {
                        throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(17), ArrayExtensions.Get(parts, 1));
                    }

                    RadiusOptions2 radius = new RadiusOptions2(null, options.strictMode);
                    CornerRadii horizontalCorners = new CornerRadii(null, options.strictMode);
                    horizontalCorners.topLeft = ArrayExtensions.Get(horizontal, 0);
                    horizontalCorners.topRight = ArrayExtensions.Get(horizontal, 1);
                    horizontalCorners.bottomLeft = ArrayExtensions.Get(horizontal, 2);
                    horizontalCorners.bottomRight = ArrayExtensions.Get(horizontal, 3);
                    CornerRadii verticalCorners = new CornerRadii(null, options.strictMode);
                    verticalCorners.topLeft = ArrayExtensions.Get(vertical, 0);
                    verticalCorners.topRight = ArrayExtensions.Get(vertical, 1);
                    verticalCorners.bottomLeft = ArrayExtensions.Get(vertical, 2);
                    verticalCorners.bottomRight = ArrayExtensions.Get(vertical, 3);
                    radius.horizontalRadius = horizontalCorners;
                    radius.verticalRadius = verticalCorners;
                    return radius;
                }

                // Any part count other than one or two is rejected.
                ThrowConversionError(json, options, (ErrorCode)ChartDataLoader.GetIntValue(17));

                return null;
            }

            if (JsonElementReader.IsNumber(json) == true)
            {
                // A plain number is parsed twice with `_parseNumber`, once for each axis, giving a
                // uniform radius in both directions.
                var num = JsonElementReader.GetNumber(json);
                JsonElement? obj = default(JsonElement?);

                return new RadiusOptions2(obj, options.strictMode)
                {
                    horizontalRadius = ValueOptionParser._parseNumber(num, options),
                    verticalRadius = ValueOptionParser._parseNumber(num, options)
                };
            }

            if (JsonElementReader.IsObject(json) == true)
            {
                JsonElement? obj = default(JsonElement?);

                // Object input is applied onto a new `RadiusOptions2`, so its properties decide
                // both radii.
                return OptionHelper.ApplyOption<RadiusOptions2>(new RadiusOptions2(obj, options.strictMode), json, options);
            }

            ThrowConversionError(json, options, (ErrorCode)ChartDataLoader.GetIntValue(17));

            return null;
        }
    }

    /// <summary>
    /// Produces an `ICornerSet` from a string of up to four dimensions, a single number, an object
    /// or null.
    /// </summary>
    internal class CornerJsonConverter : CollectionJsonConverter<ICornerSet>
    {
        public CornerJsonConverter(bool isStrict) : base(isStrict)
        {
        }

        public override ICornerSet _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsString(json) == true)
            {
                // The string is parsed into a list of dimensions, and a null entry in that list
                // means a token could not be read.
                List<Dimension> corners = ValueOptionParser._parseString(JsonElementReader.GetText(json));
                JsonElement? obj = default(JsonElement?);

                if (ArrayExtensions.indexOf<Dimension>(corners, null) >= 0)
                {
                    ThrowConversionError(json, options, (ErrorCode)ChartDataLoader.GetIntValue(17));
                }

                // Positions 0 to 3 become top-left, top-right, bottom-left and bottom-right, in
                // that order.
                return new CornerRadii(obj, options.strictMode)
                {
                    topLeft = ArrayExtensions.Get(corners, 0),
                    topRight = ArrayExtensions.Get(corners, 1),
                    bottomLeft = ArrayExtensions.Get(corners, 2),
                    bottomRight = ArrayExtensions.Get(corners, 3)
                };
            }

            if (JsonElementReader.IsNumber(json) == true)
            {
                // A number returns whatever `_parseNumber` yields, with no `CornerRadii` wrapper,
                // so one value stands for every corner.
                return ValueOptionParser._parseNumber(JsonElementReader.GetNumber(json), options);
            }

            // Unlike the other converters here, null is not returned as null. It is handled like
            // an object and yields a `CornerRadii` built by `ApplyOption`.
            if (JsonElementReader.IsObject(json) == true || JsonElementReader.IsNull(json) == true)
            {
                JsonElement? obj = default(JsonElement?);

                return OptionHelper.ApplyOption<CornerRadii>(new CornerRadii(obj, options.strictMode), json, options);
            }

            ThrowConversionError(json, options, (ErrorCode)ChartDataLoader.GetIntValue(17));

            return null;
        }
    }

    /// <summary>
    /// Builds the ordered list of colour gradient stops. JSON null gives an empty list, and a
    /// single non-array value is treated as a one-element array.
    /// </summary>
    internal class ItemListJsonConverter2 : JsonConverterBase<List<IColorGradientStep>>
    {
        public ItemListJsonConverter2(bool isStrict) : base(isStrict)
        {
        }

        public override List<IColorGradientStep> _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json) == true)
            {
                return new List<IColorGradientStep>()
                {

                };
            }

            var c = new List<JsonElement>();
            // Wrapping a lone element lets the same loop handle one stop and many stops.
            if (JsonElementReader.IsArray(json) == true)
            {
                c = JsonElementReader.GetArray(json);
            }
            else
            {
                c = new List<JsonElement> { json };
            }
            // `num` holds the previous stop's `to` value, so each stop must have a strictly larger
            // `to`. For example, `to` values 0.2, 0.5, 0.5 fail on the third stop because 0.5 >=
            // 0.5, leaving a list of the first two.
            double? num;
            num = null;
            List<IColorGradientStep> list = new List<IColorGradientStep>();
            foreach (JsonElement t in c)
            {
                // A null element ends processing; the stops collected before it are kept and later
                // elements are ignored.
                if (JsonElementReader.IsNull(t) == true)
                {
                    break;
                }

                if (JsonElementReader.HasAnyProperty(t) == true)
                {
                    break;
                }

                // Each element is applied onto a new `ColorStopOptions`.
                IColorGradientStep volumeOption = OptionHelper.ApplyOption<ColorStopOptions>(new ColorStopOptions(null, options.strictMode), t, options);
                if (volumeOption == null)
                {
                    // Every failure path calls `ThrowConversionError` and then breaks, so if that
                    // call returns, the stops accepted so far are returned.
                    ThrowConversionError(t, options, (ErrorCode)ChartDataLoader.GetIntValue(17));
                    break;
                }

                double? to = volumeOption.to;
                // A stop without a `to` value cannot be ordered, so it is rejected.
                if (to == null)
                {
                    ThrowConversionError(t, options, (ErrorCode)ChartDataLoader.GetIntValue(17));
                    break;
                }

                if (num != null)
                {
                    if (num >= to)
                    {
                        ThrowConversionError(t, options, (ErrorCode)ChartDataLoader.GetIntValue(17));
                        break;
                    }
                }
                ArrayExtensions.Push(list, volumeOption);
                // The accepted stop's `to` becomes the lower bound for the next element.
                num = volumeOption.to;
            }

            return list;
        }
    }

    /// <summary>
    /// Produces `IConcatOptions` from an enum name or number, an array of integers or an object.
    /// </summary>
    internal class ConcatTypeJsonConverter : CollectionJsonConverter<IConcatOptions>
    {
        public ConcatTypeJsonConverter(bool isStrict) : base(isStrict)
        {
        }

        public override IConcatOptions _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json) == true)
            {
                return null;
            }

            if (JsonElementReader.IsString(json) == true || JsonElementReader.IsNumber(json) == true)
            {
                // `_toEnumValueOrNull` gives null when the string or number does not match a
                // `ConcatType` member, and that leads to the conversion error below.
                int? array = ScriptOperators._toEnumValueOrNull(json, typeof(ConcatType));
                if (array != null)
                {
                    JsonElement? obj = default(JsonElement?);
                    ConcatType type = EnumHelpers._enumValueToEnum<ConcatType>(array.Value, typeof(ConcatType));

                    return new ConcatOption(obj, options.strictMode)
                    {
                        type = type
                    };
                }

                ThrowConversionError(json, options, (ErrorCode)ChartDataLoader.GetIntValue(17));

                return null;
            }

            if (JsonElementReader.IsArray(json) == true)
            {
                // `customArray` collects the integer items. Errors for bad items are reported
                // against the whole array element rather than the single item.
                List<int> customArray = new List<int>();
                List<JsonElement> list = JsonElementReader.GetArray(json);

                using (List<JsonElement>.Enumerator enumerator = list.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        JsonElement item = enumerator.Current;
                        if (JsonElementReader.IsNumber(item) == true)
                        {
                            if (MathHelpers._isInteger(JsonElementReader.GetNumber(item)) == false)
                            {
                                ThrowConversionError(json, options, (ErrorCode)ChartDataLoader.GetIntValue(19));
                            }

                            // If the non-integer error call returns, `GetInteger` still reads the
                            // item and it is added.
                            ArrayExtensions.Push(customArray, JsonElementReader.GetInteger(item));
                            continue;
                        }

                        // A non-number item is reported and is not added, which leaves
                        // `customArray` shorter than the input.
                        ThrowConversionError(json, options, (ErrorCode)ChartDataLoader.GetIntValue(20));
                    }
                }

                // A result is built only when every element was added. For example, [1, "a", 3]
                // collects two of three items and returns null.
                if (customArray.Count == list.Count)
                {
                    JsonElement? obj = default(JsonElement?);

                    // The array form always gets the `ConcatType` obtained from
                    // `ChartDataLoader.GetIntValue(21)`, together with the collected integers.
                    return new ConcatOption(obj, options.strictMode)
                    {
                        type = (ConcatType)ChartDataLoader.GetIntValue(21),
                        customArray = customArray
                    };
                }

                return null;
            }

            if (JsonElementReader.IsObject(json) == true)
            {
                JsonElement? obj = default(JsonElement?);

                return OptionHelper.ApplyOption<ConcatOption>(new ConcatOption(obj, options.strictMode), json, options);
            }

            ThrowConversionError(json, options, (ErrorCode)ChartDataLoader.GetIntValue(17));

            return null;
        }
    }

    /// <summary>
    /// Turns padding shorthand into an `EdgeOffsetsOption`. It accepts a space-separated string of
    /// one to four values, a single number or an object.
    /// </summary>
    internal class ThicknessJsonConverter : CollectionJsonConverter<PaddingOption3>
    {
        public ThicknessJsonConverter(bool isStrict) : base(isStrict)
        {
        }

        public override PaddingOption3 _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json) == true)
            {
                return null;
            }

            if (JsonElementReader.IsString(json) == true)
            {
                // The shorthand allows at most four values, one per side.
                int argumentsCount = 4;
                string value = JsonElementReader.GetText(json);
                // An empty string is treated like JSON null and gives no padding option.
                if (EnumHelpers._isNullOrEmptyString(value) == true)
                {
                    return null;
                }

                List<Dimension> spacingList = new List<Dimension>();
                List<string> list = StringExtensions.split(value, " ");
                // Extra values cause a `ChartException2` in strict mode. Otherwise the list is
                // spliced from index 4 before parsing.
                if (list.Count > argumentsCount)
                {
                    if (options.strictMode.HasValue && options.strictMode.GetValueOrDefault())
                    {
                        throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(17), json);
                    }

                    ArrayExtensions.splice<string>(list, argumentsCount, null);
                }

                foreach (string item in list)
                {
                    // Empty tokens push null, so the positions of the following values stay
                    // unchanged.
                    if (EnumHelpers._isNullOrEmptyString(item) == true)
                    {
                        ArrayExtensions.Push<Dimension>(spacingList, null);
                        continue;
                    }
                    Dimension num = ValueOptionFactory._parseStringPixelPercentageValueOption(item, null, ChartDataLoader.GetDoubleValue(0), 1, true, false);

                    // Outside strict mode, a token that failed to parse is kept as null in its
                    // position.
                    if (num == null)
                    {
                        if (IsStrict(options) == true)
                        {
                            throw new ChartException2((ErrorCode)ChartDataLoader.GetIntValue(17), item);
                        }
                    }

                    ArrayExtensions.Push(spacingList, num);
                }

                EdgeOffsetsOption spacingOption = new EdgeOffsetsOption(null, options.strictMode);

                // Sides are assigned the way CSS padding shorthand works. For example, three
                // values "1px 2px 3px" give top 1px, left and right 2px, and bottom 3px, while
                // four values go top, right, bottom, left.
                if (spacingList.Count == 1)
                {
                    spacingOption.left = ArrayExtensions.Get(spacingList, 0);
                    spacingOption.right = ArrayExtensions.Get(spacingList, 0);
                    spacingOption.top = ArrayExtensions.Get(spacingList, 0);
                    spacingOption.bottom = ArrayExtensions.Get(spacingList, 0);
                }

                if (spacingList.Count == 2)
                {
                    spacingOption.top = ArrayExtensions.Get(spacingList, 0);
                    spacingOption.bottom = ArrayExtensions.Get(spacingList, 0);
                    spacingOption.right = ArrayExtensions.Get(spacingList, 1);
                    spacingOption.left = ArrayExtensions.Get(spacingList, 1);
                }

                if (spacingList.Count == 3)
                {
                    spacingOption.top = ArrayExtensions.Get(spacingList, 0);
                    spacingOption.left = ArrayExtensions.Get(spacingList, 1);
                    spacingOption.right = ArrayExtensions.Get(spacingList, 1);
                    spacingOption.bottom = ArrayExtensions.Get(spacingList, 2);
                }

                if (spacingList.Count == 4)
                {
                    spacingOption.top = ArrayExtensions.Get(spacingList, 0);
                    spacingOption.right = ArrayExtensions.Get(spacingList, 1);
                    spacingOption.bottom = ArrayExtensions.Get(spacingList, 2);
                    spacingOption.left = ArrayExtensions.Get(spacingList, 3);
                }
                return spacingOption;
            }

            if (JsonElementReader.IsNumber(json) == true)
            {
                // One parsed `Dimension` is assigned to all four sides.
                Dimension num = ValueOptionFactory._parseNumberPixelPercentageValueOption(JsonElementReader.GetNumber(json), json, ChartDataLoader.GetDoubleValue(0), 1, true, false);

                return new EdgeOffsetsOption(null, options.strictMode)
                {
                    left = num,
                    right = num,
                    top = num,
                    bottom = num
                };
            }

            if (JsonElementReader.IsObject(json) == true)
            {
                if (JsonElementReader.HasAnyProperty(json) == true)
                {
                    return null;
                }

                // Object input is applied onto a new `EdgeOffsetsOption`.
                return OptionHelper.ApplyOption<EdgeOffsetsOption>(new EdgeOffsetsOption(null, options.strictMode), json, options);
            }

            // Booleans and arrays are not accepted as thickness values.
            ThrowConversionError(json, options, (ErrorCode)ChartDataLoader.GetIntValue(17));

            return null;
        }
    }
}
