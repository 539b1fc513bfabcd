/*
 * Turns JSON elements from chart options into typed option values, with one converter per target
 * shape, each overriding _fromJson and branching on the element kind via JsonElementReader.
 * Objects are mostly handed to OptionHelper.ApplyOption on a fresh option instance built with
 * options.strictMode. Scalars get shortcuts instead: a boolean can switch a setting on or off, a
 * string can be split into parts, and a number can be formatted as text. Unsupported kinds go to
 * ThrowConversionError, and each method still returns a fallback (null, a list or a default) for
 * when that call comes back. Some converters create others internally, as ValueListJsonConverter
 * does with PrimitiveValueJsonConverter.
 */
using System.Collections.Generic;
using System.Dynamic;
using System.Text.Json;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Reads one object or an array of objects into a list of DataSet instances; every return path
    /// hands back the list, so null input gives an empty list rather than null.
    /// </summary>
    internal class ItemListJsonConverter3 : JsonConverterBase<List<IDataColumn>>
    {
        public ItemListJsonConverter3(bool strictMode) : base(strictMode) {}

        public override List<IDataColumn> _fromJson(JsonElement json, ExpressionOptions options)
        {
            // Only used as a holding slot for each parsed element inside the array loop.
            IDataColumn value = default;
            var result = new List<IDataColumn>();
            if (JsonElementReader.IsNull(json))
            {
                return result;
            }

            if (JsonElementReader.IsObject(json))
            {
                // A lone object is treated as a one-element list, so an object and an array
                // holding that one object give the same result shape.
                result.Add(OptionHelper.ApplyOption<DataSet>(new DataSet(null, options.strictMode), json, options));
            }
            else if (JsonElementReader.IsArray(json))
            {
                foreach (var item in JsonElementReader.GetArray(json))
                {
                    if (JsonElementReader.IsObject(item))
                    {
                        value = OptionHelper.ApplyOption<DataSet>(new DataSet(null, options.strictMode), item, options);
                        result.Push(value);
                    }
                    else
                    {
                        // A non-object element is reported, and if ThrowConversionError returns,
                        // that element is left out while the loop carries on with the rest.
                        ThrowConversionError(item, options, ErrorCode.WrongDataType);
                    }
                }
            }
            else
            {
                // Top-level strings, numbers and booleans are rejected; if the error call returns,
                // the list returned below is still empty.
                ThrowConversionError(json, options, ErrorCode.WrongDataType);
            }

            return result;
        }
    }

    /// <summary>
    /// Maps a JSON scalar to an AggregateValue through DataValueConverter.FromObject; objects and
    /// arrays are not accepted.
    /// </summary>
    internal class PrimitiveValueJsonConverter : JsonConverterBase<AggregateValue>
    {
        public PrimitiveValueJsonConverter(bool strictMode) : base(strictMode) {}

        public override AggregateValue _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                return null;
            }

            // Each scalar kind is read with its own getter, so the value passed to FromObject is a
            // bool, a number or text rather than the raw element.
            if (JsonElementReader.IsBoolean(json))
            {
                return DataValueConverter.FromObject(JsonElementReader.GetBoolean(json));
            }
            else if (JsonElementReader.IsNumber(json))
            {
              return DataValueConverter.FromObject(JsonElementReader.GetNumber(json));
            }
            else if (JsonElementReader.IsString(json))
            {
              return DataValueConverter.FromObject(JsonElementReader.GetText(json));
            }
            else if (JsonElementReader.IsUndefined(json))
            {
              // The undefined kind is read through GetDateOrNull instead of being handled like the
              // null case above.
              return DataValueConverter.FromObject(JsonElementReader.GetDateOrNull(json));
            }
        
            // Reached for objects and arrays; null is returned if the error call comes back.
            ThrowConversionError(json, options, ErrorCode.WrongDataType);
        
            return null;
        }
    }

    /// <summary>
    /// A boolean is shorthand for an EnabledFlag with only enabled set, while an object is applied
    /// onto a fresh EnabledFlag so it can set further fields.
    /// </summary>
    internal class EnabledFlagJsonConverter : CollectionJsonConverter<Gradient>
    {
        public EnabledFlagJsonConverter(bool strictMode) : base(strictMode) {}

        public override Gradient _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                return null;
            }

            if (JsonElementReader.IsBoolean(json))
            {
                // Fields other than enabled keep whatever the EnabledFlag constructor gives them.
                return new EnabledFlag(null, options.strictMode){enabled = JsonElementReader.GetBoolean(json)};
            }
            else if (JsonElementReader.IsObject(json))
            {
                return OptionHelper.ApplyOption<EnabledFlag>(new EnabledFlag(null, options.strictMode), json, options);
            }
            else
            {
                ThrowConversionError(json, options, ErrorCode.WrongDataType);
                return null;
            }
        }
    }

    /// <summary>
    /// Reads a list of scalar values, each element parsed by the same rules as
    /// PrimitiveValueJsonConverter.
    /// </summary>
    internal class ValueListJsonConverter : JsonConverterBase<List<AggregateValue>>
    {
        public ValueListJsonConverter(bool strictMode) : base(strictMode) {}

        public override List<AggregateValue> _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                // Null gives a one-element list holding null, not an empty list as
                // ItemListJsonConverter3 returns for null.
                return new List<AggregateValue>(){null};
            }

            // _toArrayOption receives ReadValue as the per-element callback, so every element goes
            // through the scalar rules of PrimitiveValueJsonConverter.
            return DynamicJsonConverter._toArrayOption<AggregateValue>(json, options, null, new JsonValueReader<AggregateValue>(ReadValue), false);
        }

        private AggregateValue ReadValue(JsonElement json, ExpressionOptions options)
        {
            // A new converter is created per element, carrying this converter's strictMode field
            // rather than options.strictMode.
            return new PrimitiveValueJsonConverter(strictMode)._fromJson(json, options);
        }
    }

    /// <summary>
    /// Accepts either a JSON array of strings or one comma-separated string, producing a list of
    /// strings; null gives null.
    /// </summary>
    internal class SplitStringListJsonConverter : JsonConverterBase<List<string>>
    {
        public SplitStringListJsonConverter(bool strictMode) : base(strictMode) {}

        public override List<string> _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                return null;
            }

            if (JsonElementReader.IsArray(json))
            {
                var result = new List<string>();
                // Array items are stored as they are, with none of the trimming or normalising
                // that the single-string form applies.
                foreach (var item in JsonElementReader.GetArray(json))
                {
                    if (JsonElementReader.IsString(item))
                    {
                        result.Push(JsonElementReader.GetText(item));
                    }
                    else
                    {
                        // Non-string items are reported; if the error call returns, they are left
                        // out of the list.
                        ThrowConversionError(item, options, ErrorCode.WrongDataType);
                    }
                }

                return result;
            }
            else if (JsonElementReader.IsString(json))
            {
                // A single string such as "a, b" is split on the comma, and each piece is trimmed
                // to "a" and "b" before _normalize is applied to it.
                return SplitAndNormalize(JsonElementReader.GetText(json));
            }

            ThrowConversionError(json, options, ErrorCode.WrongDataType);

            return null;
        }

        /// <summary>
        /// Splits with TemplateStringHelper._split on ",", then trims each piece before normalising
        /// it, so _normalize never sees leading or trailing whitespace.
        /// </summary>
        private List<string> SplitAndNormalize(string stringArray)
        {
            List<string> result = new List<string>();
            List<string> splitResult = TemplateStringHelper._split(stringArray, ",");
            foreach (string item in splitResult)
            {
                string normalizedString = TemplateStringHelper._normalize(TemplateStringHelper._trim(item));
                result.Push(normalizedString);
            }
            return result;
        }
    }

    /// <summary>
    /// true gives a default LineStyle, an object is applied onto a new LineStyle, and null or false
    /// give null.
    /// </summary>
    internal class StrokeJsonConverter : CollectionJsonConverter<IConnectingLine>
    {
        public StrokeJsonConverter(bool strictMode) : base(strictMode) {}

        public override IConnectingLine _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                return null;
            }

            if (JsonElementReader.IsBoolean(json))
            {
                // false skips this block and reaches the final return null, so it switches the
                // line off without raising an error.
                if (JsonElementReader.GetBoolean(json))
                {
                    // The default line has stroke left null and a width of 1.
                    return new LineStyle(null, options.strictMode){stroke = null, strokeWidth = 1};
                }
            }
            else if (JsonElementReader.IsObject(json))
            {
                return OptionHelper.ApplyOption<LineStyle>(new LineStyle(null, options.strictMode), json, options);
            }
            else
            {
                ThrowConversionError(json, options, ErrorCode.WrongDataType);
            }
            
            return null;
        }
    }

    /// <summary>
    /// Reads a list of strings in which false means an explicitly empty list and true means no
    /// value (null).
    /// </summary>
    internal class StringListJsonConverter : JsonConverterBase<List<string>>
    {
        public StringListJsonConverter(bool strictMode) : base(strictMode) {}

        public override List<string> _fromJson(JsonElement json, ExpressionOptions options) 
        {
            if (JsonElementReader.IsNull(json))
            {
                return null;
            }

            if (JsonElementReader.IsBoolean(json))
            {
                // false yields an empty list while true yields null, so the two booleans stay
                // distinguishable from each other and from an empty array only by the empty-list
                // case.
                if (JsonElementReader.GetBoolean(json) == false)
                {
                    return new List<string>();
                }

                return null;
            }

            if (JsonElementReader.IsArray(json))
            {
                var result = new List<string>();
                foreach (var item in JsonElementReader.GetArray(json))
                {
                    if (JsonElementReader.IsString(item))
                    {
                        var text = JsonElementReader.GetText(item);
                        // Blank entries such as "" or "  " are dropped, but entries that are kept
                        // are stored untrimmed, so " a " stays " a ".
                        if (StringExtensions.trim(text).Length > 0)
                        {
                            result.Push(text);
                        }
                    }
                    else
                    {
                        ThrowConversionError(item, options, ErrorCode.WrongDataType);
                    }
                }

                return result;
            }
            else if (JsonElementReader.IsString(json))
            {
                // A single string becomes a one-element list exactly as given, without the blank
                // check applied to array items, so "" gives a list holding "".
                return new List<string>(){JsonElementReader.GetText(json)};
            }

            ThrowConversionError(json, options, ErrorCode.WrongDataType);

            return null;
        }
    }

    /// <summary>
    /// Normalises an option that may be written as a string or a number into text; strings pass
    /// through unchanged.
    /// </summary>
    internal class StringOrNumberJsonConverter : JsonConverterBase<string>
    {
        public StringOrNumberJsonConverter(bool strictMode) : base(strictMode) {}

        public override string _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                return null;
            }

            if (JsonElementReader.IsString(json))
            {
                return JsonElementReader.GetText(json);
            }

            if (JsonElementReader.IsNumber(json))
            {
                var d = JsonElementReader.GetNumber(json);
                // A NaN number skips formatting and falls through to the error call; other numbers
                // are turned into text by ValueFormatter2.toString.
                if(double.IsNaN(d) == false)
                {
                    return ValueFormatter2.toString(d);
                }
            }

            ThrowConversionError(json, options, ErrorCode.WrongDataType);

            return null;
        }
    }

    /// <summary>
    /// Same rules as StringOrNumberJsonConverter, except that a number is read as a percentage.
    /// </summary>
    internal class NumberWithSuffixJsonConverter : JsonConverterBase<string>
    {
        public NumberWithSuffixJsonConverter(bool strictMode) : base(strictMode) {}

        public override string _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                return null;
            }

            if (JsonElementReader.IsString(json))
            {
                return JsonElementReader.GetText(json);
            }

            if (JsonElementReader.IsNumber(json))
            {
                var d = JsonElementReader.GetNumber(json);
                if(double.IsNaN(d) == false)
                {
                    // A number such as 50 gets "%" appended to its formatted text, while strings
                    // pass through untouched, so the string "50" stays without a percent sign.
                    return ValueFormatter2.toString(d) + "%";
                }
            }

            ThrowConversionError(json, options, ErrorCode.WrongDataType);

            return null;
        }
    }

    /// <summary>
    /// A plain string becomes a TypedValue with only value set; an object is applied onto a new
    /// TypedValue; other kinds are reported.
    /// </summary>
    internal class TextValueJsonConverter : CollectionJsonConverter<IFormat>
    {
        public TextValueJsonConverter(bool strictMode) : base(strictMode) {}

        public override IFormat _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                return null;
            }

            if (JsonElementReader.IsString(json))
            {
                return new TypedValue(null, options.strictMode){value = JsonElementReader.GetText(json)};
            }
            else if (JsonElementReader.IsObject(json))
            {
                return OptionHelper.ApplyOption<TypedValue>(new TypedValue(null, options.strictMode), json, options);
            }

            ThrowConversionError(json, options, ErrorCode.WrongDataType);

            return null;
        }
    }

    /// <summary>
    /// Follows the same boolean rule as StrokeJsonConverter: true gives a new EmptyObject, false
    /// and null give null, and an object is applied onto a new instance.
    /// </summary>
    internal class ObjectFlagJsonConverter : CollectionJsonConverter<IScaledAnimation>
    {
        public ObjectFlagJsonConverter(bool strictMode) : base(strictMode) {}

        public override IScaledAnimation _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                return null;
            }

            if (JsonElementReader.IsBoolean(json))
            {
                if(JsonElementReader.GetBoolean(json))
                {
                    return new EmptyObject(null, options.strictMode);
                }
            }
            else if (JsonElementReader.IsObject(json))
            {
                return OptionHelper.ApplyOption<EmptyObject>(new EmptyObject(null, options.strictMode), json, options);
            }
            else
            {
                ThrowConversionError(json, options, ErrorCode.WrongDataType);
            }

            return null;
        }
    }

    /// <summary>
    /// Reads an integer, with defaultValue standing in for null input.
    /// </summary>
    internal class NullableIntJsonConverter2 : JsonConverterBase<int?>
    {
        private int defaultValue { get; set;}
        public NullableIntJsonConverter2(bool strictMode, int defaultValue) : base(strictMode) 
        {
            this.defaultValue = defaultValue;
        }

        public override int? _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                return defaultValue;
            }

            if (JsonElementReader.IsNumber(json))
            {
                var num = JsonElementReader.GetNumber(json);
                // Numbers that _isInteger rejects go on to the error call; accepted ones are cast
                // to int.
                if(MathHelpers._isInteger(num))
                {
                    return (int)num;
                }
            }

            ThrowConversionError(json, options, ErrorCode.WrongDataType);

            // After a reported error the default is returned rather than null, so callers see
            // defaultValue for both null and rejected input.
            return defaultValue;
        }
    }

    /// <summary>
    /// Reads a gradient angle written as a side-or-corner enum value, a numeric string or a number;
    /// null gives defaultValue.
    /// </summary>
    internal class GradientAngleJsonConverter : JsonConverterBase<double?>
    {
        private double defaultValue;

        public GradientAngleJsonConverter(bool strictMode, double defaultValue) : base(strictMode)
        {
            this.defaultValue = defaultValue;
        }

        public override double? _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(json))
            {
                return defaultValue;
            }

            // Enum matching is tried before any numeric parsing, so an element that
            // _toEnumValueOrNull resolves always takes the enum path.
            int? enumValue = ScriptOperators._toEnumValueOrNull(json, typeof(GrapeCity.DataVisualization.Options.GradientSideOrCorner));
            if (enumValue.HasValue)
            {
                return _toAngleFromGradientSideOrCorner(EnumHelpers._enumValueToEnum<GrapeCity.DataVisualization.Options.GradientSideOrCorner>(enumValue.Value, typeof(GrapeCity.DataVisualization.Options.GradientSideOrCorner)));
            }

            // A non-NaN result from ParseAngle is returned as the angle; a NaN result, such as
            // when parseFloat cannot read a string, leads to the error call.
            double angle = ParseAngle(json);
            if (double.IsNaN(angle) == false)
            {
                return angle;
            }

            ThrowConversionError(json, options, ErrorCode.WrongDataType);

            return defaultValue;
        }

        /// <summary>
        /// Picks an angle by offsetting the member's integer value by
        /// ChartDataLoader.GetIntValue(22), so eight consecutive members select eight table
        /// entries, and any member outside that span gets the entry read with 0.
        /// </summary>
        public static double _toAngleFromGradientSideOrCorner(GrapeCity.DataVisualization.Options.GradientSideOrCorner sideOrCorner)
        {
            switch ((int)sideOrCorner - ChartDataLoader.GetIntValue(22))
            {
                case 0:
                    return ChartDataLoader.GetDoubleValue(17);
                case 1:
                    return ChartDataLoader.GetDoubleValue(18);
                case 2:
                    return ChartDataLoader.GetDoubleValue(19);
                case 3:
                    return ChartDataLoader.GetDoubleValue(20);
                case 4:
                    return ChartDataLoader.GetDoubleValue(21);
                case 5:
                    return ChartDataLoader.GetDoubleValue(22);
                case 6:
                    return ChartDataLoader.GetDoubleValue(23);
                case 7:
                    return ChartDataLoader.GetDoubleValue(24);
                default:
                    return ChartDataLoader.GetDoubleValue(0);
            }
        }

        /// <summary>
        /// Strings go through DoubleHelper.parseFloat and numbers are taken as they are; any other
        /// kind returns a value loaded from ChartDataLoader instead.
        /// </summary>
        private double ParseAngle(JsonElement json)
        {
            if (JsonElementReader.IsString(json))
            {
                return DoubleHelper.parseFloat(JsonElementReader.GetText(json));
            }

            if (JsonElementReader.IsNumber(json))
            {
                return JsonElementReader.GetNumber(json);
            }

            return ChartDataLoader.GetDoubleValue(2);
        }
    }
}
