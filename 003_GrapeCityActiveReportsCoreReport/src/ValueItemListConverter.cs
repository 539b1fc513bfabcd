/*
 * Converters that read chart legend settings from System.Text.Json JsonElement values and build
 * either a list of field aggregates or Dimension values. Each call enters through _fromJson, which
 * branches on the element's JSON kind (null, number, string, array, object) using
 * JsonElementReader. Single items go to a private reader or to nested converters such as
 * NullableIntJsonConverter and NullableDoubleConverter. Bad input is passed to
 * ThrowConversionError with ErrorCode.INVALID_JSON, and a fallback value is returned after every
 * such call. Numeric results are LengthValue objects holding a ValueOptionType and a double; the
 * constructor's strict flag and options.strictMode are both handed to the nested converters and
 * new options.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using ErrorCode = GrapeCity.DataVisualization.Chart.ErrorCode;

    /// <summary>
    /// Builds a list of IFieldAggregate items: null gives an empty list, an array gives one item
    /// per entry read by ReadItem, and an object can give a one-item list; any other JSON kind is
    /// reported.
    /// </summary>
    internal class ValueItemListConverter : CollectionJsonConverter<List<IFieldAggregate>>
    {
        public ValueItemListConverter(bool strict) : base(strict)
        {
        }
        public override List<IFieldAggregate> _fromJson(JsonElement element, ExpressionOptions options)
        {
            // A null element yields an empty list rather than null, so callers can iterate the
            // result without a null check.
            if (JsonElementReader.IsNull(element))
                return new List<IFieldAggregate>();

            if (JsonElementReader.IsArray(element))
            {
                List<IFieldAggregate> items = new List<IFieldAggregate>();
                foreach (var item in JsonElementReader.GetArray(element))
                {
                    // ReadItem returns null for a null entry, a non-object, an object without
                    // BackgroundColor, or an object it could not build. Each such entry is
                    // reported, and valid entries keep their array order.
                    var value = ReadItem(item, options);
                    if (value == null)
                        ThrowConversionError(item, options, ErrorCode.INVALID_JSON);
                    else
                        ArrayExtensions.Push<IFieldAggregate>(items, value);
                }
                return items;
            }

            if (JsonElementReader.IsObject(element))
            {
                if (JsonElementReader.HasAnyProperty(element))
                    return new List<IFieldAggregate>();
                // A lone object is read with the same rules as an array entry and wrapped in a
                // list.
                var single = ReadItem(element, options);
                if (single != null)
                    return new List<IFieldAggregate> { single };
                // The empty list after the error call keeps the method's result non-null even if
                // the error path returns.
                ThrowConversionError(element, options, ErrorCode.INVALID_JSON);
                return new List<IFieldAggregate>();
            }

            ThrowConversionError(element, options, ErrorCode.INVALID_JSON);
            return new List<IFieldAggregate>();
        }
        /// <summary>
        /// Only objects that carry a BackgroundColor property produce an aggregate, and the JSON
        /// kind of that property picks the type. A string builds a DataField2. An object tries
        /// RangeFieldOptions first and falls back to TransformOption.
        /// </summary>
        private IFieldAggregate ReadItem(JsonElement element, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(element))
                return null;
            if (JsonElementReader.IsObject(element))
            {
                if (JsonElementReader.HasProperty(element, "BackgroundColor"))
                {
                    var property = JsonElementReader.GetProperty(element, "BackgroundColor");
                    if (JsonElementReader.IsString(property))
                    {
                        // ApplyOption receives the whole element, not just the BackgroundColor
                        // value. The DataField2 is kept only if its field ends up non-null.
                        var dataField = OptionHelper.ApplyOption(new DataField2(default, options.strictMode), element, options);
                        if (dataField.field != null) return dataField;
                    }
                    else if (JsonElementReader.IsObject(property))
                    {
                        var rangeField = OptionHelper.ApplyOption(new RangeFieldOptions(default, options.strictMode), element, options);
                        if (rangeField.field != null) return rangeField;
                        // TransformOption is returned without a field check, so an object-valued
                        // BackgroundColor always returns from this branch.
                        return OptionHelper.ApplyOption(new TransformOption(default, options.strictMode), element, options);
                    }
                    // Reached when a string BackgroundColor gave no field, or when the property is
                    // neither string nor object. Only strict mode reports it here; otherwise the
                    // null goes back to the caller.
                    if (options.strictMode == true) ThrowConversionError(property, options, ErrorCode.INVALID_JSON);
                    return null;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Turns one value or an array of values into a list of Dimension options. Input is first
    /// normalized into a list of JsonElements, then each element is parsed by ReadOption.
    /// </summary>
    internal class OptionListConverter : JsonConverterBase<List<Dimension>>
    {
        public OptionListConverter(bool strict) : base(strict) { }
        public override List<Dimension> _fromJson(JsonElement element, ExpressionOptions options)
        {
            // Null gives an empty list, not null.
            if (JsonElementReader.IsNull(element))
                return new List<Dimension>();

            // A string, number or object is wrapped as a single element so that ReadOption deals
            // with one shape. Arrays are flattened only one level, so a nested array becomes an
            // item that reaches ReadOption's final error path.
            var elements = new List<JsonElement>();
            if (JsonElementReader.IsString(element))
                ArrayExtensions.Push(elements, element);
            else if (JsonElementReader.IsArray(element))
            {
                foreach (var item in JsonElementReader.GetArray(element)) ArrayExtensions.Push(elements, item);
            }
            else if (JsonElementReader.IsObject(element))
                ArrayExtensions.Push(elements, element);
            else if (JsonElementReader.IsNumber(element))
                ArrayExtensions.Push(elements, element);
            else ThrowConversionError(element, options, ErrorCode.INVALID_JSON);

            var result = new List<Dimension>();
            foreach (var item in elements)
            {
                // Each item ReadOption cannot parse is passed to the error call before the push.
                var option = ReadOption(item, options);
                if (option == null)
                    ThrowConversionError(item, options, ErrorCode.INVALID_JSON);
                ArrayExtensions.Push(result, option);
            }
            return result;
        }
        /// <summary>
        /// Maps one element to a Dimension. Strings are parsed by unit, numbers become pixel
        /// values, and objects must name a PIXEL or NUMBER type with a value. Null elements and
        /// unparsable strings or objects return null, which the caller reports.
        /// </summary>
        private Dimension ReadOption(JsonElement element, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(element))
                return null;
            if (JsonElementReader.IsString(element))
            {
                var text = JsonElementReader.GetText(element);
                // Null or empty text cannot carry a size, so it returns null.
                if (EnumHelpers._isNullOrEmptyString(text)) return null;
                double value;
                // Units are tried in the order star, then "px", then no unit, and the first parse
                // that is not NaN wins. Text that parses with the star suffix is therefore never
                // read as pixels. Plain numeric text reaches the unit-less try and becomes a pixel
                // option, the same as a "px" suffix.
                value = ValueOptionFactory._parseValueWithUnit(text, "*");
                if (!DoubleHelper.isNaN(value))
                    return ValueOptionFactory._starValueOption(value, element);
                value = ValueOptionFactory._parseValueWithUnit(text, "px");
                if (!DoubleHelper.isNaN(value)) return ValueOptionFactory._pixelValueOption(value, element);
                value = ValueOptionFactory._parseValueWithUnit(text, "");
                if (!DoubleHelper.isNaN(value)) return ValueOptionFactory._pixelValueOption(value, element);
                return null;
            }
            else if (JsonElementReader.IsNumber(element))
            {
                // A bare JSON number is taken as a pixel length. For example, 12 gives a pixel
                // option with value 12.
                double value = JsonElementReader.GetNumber(element);
                if (DoubleHelper.isNaN(value)) return null;
                return ValueOptionFactory._pixelValueOption(value, element);
            }
            else if (JsonElementReader.IsObject(element))
            {
                // Objects must have a _type property. Its value is read as a nullable int limited
                // to ValueOptionType, then converted to the enum.
                if (JsonElementReader.HasProperty(element, "_type"))
                {
                    var typeCode = new NullableIntJsonConverter(strictMode, typeof(GrapeCity.DataVisualization.Options.ValueOptionType), default).
                        _fromJson(JsonElementReader.GetProperty(element, "_type"), options);
                    if (typeCode != null)
                    {
                        GrapeCity.DataVisualization.Options.ValueOptionType type = EnumHelpers._enumValueToEnum<GrapeCity.
                            DataVisualization.Options.ValueOptionType>(typeCode.Value, typeof(
                                GrapeCity.DataVisualization.Options.ValueOptionType));
                        // Only PIXEL or NUMBER, together with the value property whose name comes
                        // from TextResources.DecodeText, leads to a LengthValue. Any other object
                        // falls to the null return below without its own error call.
                        if ((type == GrapeCity.DataVisualization.Options.ValueOptionType.PIXEL
                            || type == GrapeCity.DataVisualization.Options.ValueOptionType.NUMBER)
                            && JsonElementReader.HasProperty(element, TextResources.DecodeText("", 57421)))
                        {
                            var number = new NullableDoubleConverter(strictMode, default(double?), false, ErrorCode.
                                NUMBER_EXPECTED)._fromJson(JsonElementReader.GetProperty(element, TextResources.DecodeText("", 57421)), options);
                            if (number != null && !(DoubleHelper.isNaN((double)number)))
                            {
                                // type and value are assigned after _setOption, so these
                                // assignments are the last ones made on the result.
                                var length = new LengthValue(default, options.strictMode);
                                length._setOption(element);
                                length.type = type;
                                length.value = (double)number;
                                return length;
                            }
                        }
                    }
                }
                return null;
            }
            // Booleans, arrays and other kinds end here.
            ThrowConversionError(element, options, ErrorCode.INVALID_JSON);
            return null;
        }
    }

    /// <summary>
    /// Reads a single Dimension that is either a fractional ratio or a timestamp.
    /// </summary>
    internal class ValueOptionConverter : CollectionJsonConverter<Dimension>
    {
        public ValueOptionConverter(bool strict) : base(strict) { }
        public override Dimension _fromJson(JsonElement element, ExpressionOptions options)
        {
            // Null maps to null rather than to a default Dimension.
            if (JsonElementReader.IsNull(element))
                return null;

            if (JsonElementReader.IsNumber(element))
            {
                double number = JsonElementReader.GetNumber(element);
                // For example, 0.5 gives a LengthValue of type FRATIO with value 0.5. This branch
                // does not call _setOption.
                if (DoubleHelper.isNaN(number) == false)
                    return new LengthValue(default, options.strictMode)
                    {
                        type = GrapeCity.DataVisualization.Options.ValueOptionType.
                            FRATIO,
                        value = number
                    };
                ThrowConversionError(element, options, ErrorCode.INVALID_JSON);
                return null;
            }

            if (JsonElementReader.IsUndefined(element))
            {
                double time = JsonElementReader.GetDateOrNull(element).getTime();
                if (DoubleHelper.isNaN(time) == false)
                {
                    var result = new LengthValue(default, options.strictMode);
                    result._setOption(element);
                    result.type = GrapeCity.DataVisualization.Options.ValueOptionType.TIMESTAMP;
                    result.value = time;
                    return result;
                }
                ThrowConversionError(element, options, ErrorCode.INVALID_JSON);
                return null;
            }

            if (JsonElementReader.IsObject(element))
            {
                // The type property name comes from TextResources.DecodeText. An explicit null
                // type returns null without any error call.
                if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 57956)))
                {
                    var typeElement = JsonElementReader.GetProperty(element, TextResources.DecodeText("", 57956));
                    if (JsonElementReader.IsNull(typeElement)) return null;
                    var typeCode = new NullableIntJsonConverter(strictMode, typeof(GrapeCity.DataVisualization.Options.ValueOptionType), default).
                        _fromJson(typeElement, options);
                    if (typeCode != null)
                    {
                        var type = EnumHelpers._enumValueToEnum<GrapeCity.DataVisualization.Options.ValueOptionType>(typeCode.Value,
                            typeof(GrapeCity.DataVisualization.Options.ValueOptionType));
                        // Only FRATIO and TIMESTAMP are accepted. Any other type value is reported
                        // against the type element itself.
                        switch (type)
                        {
                            case GrapeCity.DataVisualization.Options.ValueOptionType.FRATIO:
                            case GrapeCity.DataVisualization.Options.ValueOptionType.TIMESTAMP:
                                if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 62824)))
                                {
                                    var valueElement = JsonElementReader.GetProperty(element, TextResources.DecodeText("", 62824));
                                    // An explicit null value returns null quietly. A missing,
                                    // non-numeric or NaN value breaks out of the switch to the
                                    // error below.
                                    if (JsonElementReader.IsNull(valueElement)) return null;
                                    var number = new NullableDoubleConverter(strictMode, default(double?), false,
                                        ErrorCode.NUMBER_EXPECTED)._fromJson(valueElement, options);
                                    if (number != null && !(DoubleHelper.isNaN((double)number)))
                                    {
                                        var result = new LengthValue(default, options.strictMode);
                                        result._setOption(element);
                                        result.type = type;
                                        result.value = (double)number;
                                        return result;
                                    }
                                }
                                break;

                            default:
                                ThrowConversionError(typeElement, options, ErrorCode.INVALID_JSON);
                                return null;
                        }
                    }
                }
                // Also reached for objects without a type property and when the type cannot be
                // read as an int.
                ThrowConversionError(element, options, ErrorCode.INVALID_JSON);
                return null;
            }
            ThrowConversionError(element, options, ErrorCode.INVALID_JSON);
            return null;
        }
    }

    /// <summary>
    /// Reads a Dimension that is a pixel string, a plain NUMBER, or an object with type NUMBER and
    /// a value.
    /// </summary>
    internal class PixelOrValueConverter : CollectionJsonConverter<Dimension>
    {
        public PixelOrValueConverter(bool strict) : base(strict) { }
        public override Dimension _fromJson(JsonElement element, ExpressionOptions options)
        {
            if (JsonElementReader.IsNull(element))
                return null;

            if (JsonElementReader.IsString(element))
            {
                Dimension option;
                // The string is parsed by the factory, and a parsed option is cast to OptionBase
                // for _setOption. An option that does not derive from OptionBase would throw
                // InvalidCastException here.
                option = ValueOptionFactory._parseStringPixelValueOption(JsonElementReader.GetText(element), element);
                if (option == null)
                    ThrowConversionError(element, options, ErrorCode.INVALID_JSON);
                else
                    ((OptionBase)option)._setOption(element);
                return option;
            }
            else if (JsonElementReader.IsNumber(element))
            {
                double number;
                // A NaN number skips this block and falls through to the error at the end of the
                // method.
                if (DoubleHelper.isNaN(JsonElementReader.GetNumber(element)) == false)
                {
                    number = JsonElementReader.GetNumber(element);
                    return new LengthValue(default, options.strictMode)
                    {
                        type = GrapeCity.DataVisualization.Options.
                            ValueOptionType.NUMBER,
                        value = number
                    };
                }
            }
            else if (JsonElementReader.IsObject(element))
            {
                // An object without the type property returns null with no error call, unlike
                // ValueOptionConverter, which reports that case.
                if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 61666)))
                {
                    var typeElement = JsonElementReader.GetProperty(element, TextResources.DecodeText("", 61666));
                    var typeCode = new NullableIntJsonConverter(strictMode, typeof(GrapeCity.DataVisualization.Options.ValueOptionType),
                        default).
                        _fromJson(typeElement, options);
                    if (typeCode != null)
                    {
                        var type = EnumHelpers._enumValueToEnum<GrapeCity.DataVisualization.Options.ValueOptionType>(typeCode.Value,
                            typeof(GrapeCity.DataVisualization.Options.ValueOptionType));
                        // A type other than NUMBER is reported against the type element. NUMBER
                        // without the value property falls through to the object-level error
                        // below.
                        if (type == GrapeCity.DataVisualization.Options.ValueOptionType.NUMBER)
                        {
                            if (JsonElementReader.HasProperty(element, TextResources.DecodeText("", 61836)))
                            {
                                var valueElement = JsonElementReader.GetProperty(element, TextResources.DecodeText("", 61836));
                                var number = new NullableDoubleConverter(strictMode, default(double?), false,
                                 ErrorCode.NUMBER_EXPECTED)._fromJson(valueElement, options);
                                if (number != null && !(DoubleHelper.isNaN((double)number)))
                                {
                                    var result = new LengthValue(default, options.strictMode);
                                    result._setOption(element);
                                    result.type = type;
                                    result.value = (double)number;
                                    return result;
                                }
                                // A value that is present but null, non-numeric or NaN is reported
                                // against the value element.
                                ThrowConversionError(valueElement, options, ErrorCode.INVALID_JSON);
                                return null;
                            }
                        }
                        else
                        {
                            ThrowConversionError(typeElement, options, ErrorCode.INVALID_JSON);
                            return null;
                        }
                    }
                    ThrowConversionError(element, options, ErrorCode.INVALID_JSON);
                    return null;
                }
                return null;
            }
            ThrowConversionError(element, options, ErrorCode.INVALID_JSON);
            return null;
        }
    }

    /// <summary>
    /// Reads an array of Dimension options by handing it to DynamicJsonConverter._toArrayOption,
    /// with ReadArrayItem as the per-item reader.
    /// </summary>
    internal class OptionArrayConverter : JsonConverterBase<List<Dimension>>
    {
        public OptionArrayConverter(bool strict) : base(strict) { }
        public override List<Dimension> _fromJson(JsonElement element, ExpressionOptions options)
        {
            // Null returns null here, whereas OptionListConverter returns an empty list for the
            // same input.
            if (JsonElementReader.IsNull(element))
                return null;
            return DynamicJsonConverter._toArrayOption<Dimension>(element, options, null, ReadArrayItem, false);
        }
        private Dimension ReadArrayItem(JsonElement element, ExpressionOptions options)
        {
            // A new ValueOptionTypedJsonConverter is created for each item, using this converter's
            // strictMode together with fixed arguments.
            return new ValueOptionTypedJsonConverter(strictMode, 1.0, default, true, false)._fromJson(element, options);
        }
    }
}
