/*
 * Turns chart option JSON into typed option objects: a short list of lengths (a percentage, then a
 * pixel amount), a plot option, a list of data label options, one or many sort orders, and
 * four-sided margins. Where a converter branches on the JSON kind itself, JSON null gives an empty
 * list or null, and a shape it does not accept goes to ThrowConversionError. Strict mode, taken
 * from the converter or from the context, turns lenient fallbacks such as clamping or skipping an
 * unparsable token into a ChartException2. OrderListConverter runs OrderConverter on each element,
 * and PaddingConverter2 hands strings to PaddingConverter._parse.
 */
using System.Text.Json;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Reads at most two lengths: a percentage at position 0 and a pixel amount at position 1.
    /// </summary>
    internal class ValueOptionListConverter : CollectionJsonConverter<List<Dimension>>
    {
        public ValueOptionListConverter(bool strictMode) : base(strictMode) { }

        /// <summary>
        /// Accepts a number, a whitespace-separated string, an array or a single object, and builds
        /// the list from whichever of these the JSON is.
        /// </summary>
        public override List<Dimension> _fromJson(JsonElement json, ExpressionOptions context)
        {
            Dimension p, qt;
            List<Dimension> def = new List<Dimension>();
            if (JsonElementReader.IsNull(json))
                return def;
            if (JsonElementReader.IsNumber(json))
            {
                // A bare number is taken as the percentage as it stands, with no division by 100.
                var v = ValueOptionFactory._percentageValueOption(JsonElementReader.GetNumber(json), json);
                if (v == null)
                    ThrowConversionError(json, context, GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject);
                ArrayExtensions.Push(def, v);

                return def;
            }

            if (JsonElementReader.IsString(json))
            {
                // The text is split on whitespace, so "50% 10px" gives two tokens and "1 2 3"
                // gives three, which is over the limit.
                var t = StringExtensions.split(JsonElementReader.GetText(json), @"\s");
                if (t.Count > 2)
                    ThrowConversionError(json, context, GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject);

                string s = "";
                // The switch on a constant acts as a block that break can leave early once the
                // tokens run out.
                switch (0)
                {
                    default:
                        s = "";
                        p = null;
                        qt = null;
                        if (t.Count < 1)
                            break;
                        s = ArrayExtensions.Get(t, 0);
                        // The first token is read as a percentage; without strict mode a token
                        // that cannot be read leaves p null.
                        p = ParsePercentage(s);
                        if (p == null)
                        {

                            if (IsStrict(context))
                                throw new ChartException2(GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject, s);
                        }
                        if (t.Count < 2)
                            break;
                        string sr = ArrayExtensions.Get(t, 1);
                        // The second token is read as a pixel amount, with the same strict or
                        // lenient handling.
                        qt = ParsePixel(sr);
                        if (qt == null)
                        {
                            if (IsStrict(context))
                                throw new ChartException2(GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject, sr);
                        }
                        break;
                }
                // Only the percentage is clamped, and only after both tokens have been read, so
                // strict mode reports a bad token before a range error.
                ClampValue(p, s, context);
                // Both slots are pushed even when null, so a string always gives a two-entry list,
                // for example [0.5 percentage, 10 pixel] for "50% 10px".
                ArrayExtensions.Push(def, p);
                ArrayExtensions.Push(def, qt);
                return def;
            }

            if (JsonElementReader.IsArray(json))
            {
                var ar = JsonElementReader.GetArray(json);
                for (int i = 0; i < ar.Count; i++)
                {
                    // Elements past the second are ignored; the index passed on ties element 0 to
                    // the percentage type and element 1 to the pixel type.
                    if (i > 1)
                        break;
                    var u = ReadValueOption(ArrayExtensions.Get(ar, i), context, i);
                    ArrayExtensions.Push(def, u);
                }
                return def;
            }

            if (JsonElementReader.IsObject(json))
            {
                // A lone object counts as position 0, so it is accepted only when its type is
                // percentage.
                var v = ReadValueOption(json, context, 0);
                ArrayExtensions.Push(def, v);
                return def;
            }

            ThrowConversionError(json, context, GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject);
            return def;
        }

        /// <summary>
        /// Keeps a percentage within 0 to 1; for example "150%" becomes 1.5 and is set to 1.0, and
        /// "-20%" becomes 0.0. Strict mode throws instead, and other types are left as they are.
        /// </summary>
        private void ClampValue(Dimension a, string s, ExpressionOptions context)
        {
            if (a == null)
                return;
            if (a.type != GrapeCity.DataVisualization.Options.ValueOptionType.percentage)
                return;
            if (a.value < 0.0)
            {
                if (IsStrict(context))
                    throw new ChartException2(GrapeCity.DataVisualization.Chart.ErrorCode.PaddingValueZeroOrGreater, new object[] { s, -1 });
                a.value = 0.0;
                return;
            }
            if (a.value > 1)
            {
                if (IsStrict(context))
                    throw new ChartException2(GrapeCity.DataVisualization.Chart.ErrorCode.PaddingValueOneOrLess, new object[] { s, 1 });
                a.value = 1.0;
            }
        }

        /// <summary>
        /// Tries a "%" suffix first and divides by 100, so "50%" gives 0.5; when that fails the NaN
        /// carries through the division and a unitless "0.5" is tried, which is kept as 0.5 and not
        /// divided.
        /// </summary>
        private Dimension ParsePercentage(string str)
        {
            double v = ValueOptionFactory._parseValueWithUnit(str, "%") / 100.0;
            if (!double.IsNaN(v))
                return ValueOptionFactory._percentageValueOption(v);
            v = ValueOptionFactory._parseValueWithUnit(str, "");
            if (!double.IsNaN(v))
                return ValueOptionFactory._percentageValueOption(v);
            return null;
        }

        /// <summary>
        /// Tries a "px" suffix first and then a bare number, so "10px" and "10" both give 10
        /// pixels.
        /// </summary>
        private Dimension ParsePixel(string str)
        {
            double v = ValueOptionFactory._parseValueWithUnit(str, "px");
            if (!double.IsNaN(v))
                return ValueOptionFactory._pixelValueOption(v);
            v = ValueOptionFactory._parseValueWithUnit(str, "");
            if (!double.IsNaN(v))
                return ValueOptionFactory._pixelValueOption(v);
            return null;
        }

        /// <summary>
        /// Builds one length from an object with "type" and "value"; i is the slot position, and it
        /// decides which type is accepted there.
        /// </summary>
        private Dimension ReadValueOption(JsonElement json, ExpressionOptions context, double i)
        {
            JsonElement? prop;
            if (!JsonElementReader.IsObject(json))
            {
                ThrowConversionError(json, context, GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject);
                return null;
            }
            // A missing or null "type" or "value" gives null without reporting an error.
            if (!JsonElementReader.HasProperty(json, "type"))
                return null;

            var typeJson = JsonElementReader.GetProperty(json, "type");
            if (JsonElementReader.IsNull(typeJson))
                return null;

            // The type goes through the nullable-int converter against the ValueOptionType enum
            // before it is mapped to the enum.
            var type = new NullableIntJsonConverter(strictMode, typeof(GrapeCity.DataVisualization.Options.ValueOptionType), null)._fromJson(typeJson, context);

            if (!JsonElementReader.HasProperty(json, "value"))
                return null;
            var valueJson = JsonElementReader.GetProperty(json, "value");
            if (JsonElementReader.IsNull(valueJson))
                return null;
            var value = new NullableDoubleConverter(strictMode, null, false, GrapeCity.DataVisualization.Chart.ErrorCode.TypeFloat)._fromJson(valueJson, context);

            // A NaN value, or a type or value that converted to null, falls through to the
            // conversion error below.
            if (type != null && value != null && !double.IsNaN(value.Value))
            {
                GrapeCity.DataVisualization.Options.ValueOptionType itype = EnumHelpers._enumValueToEnum<GrapeCity.DataVisualization.Options.ValueOptionType>(type.Value, typeof(GrapeCity.DataVisualization.Options.ValueOptionType));
                if (itype == GrapeCity.DataVisualization.Options.ValueOptionType.percentage && i == 0)
                {
                    prop = null;
                    var r = new LengthValue(prop, context.strictMode);
                    // The remaining properties are applied from the whole object first, then type
                    // and value are overwritten with the converted ones.
                    r._setOption(json);
                    r.type = itype;
                    r.value = value.Value;
                    return r;
                }
                if (i == 1 && itype == GrapeCity.DataVisualization.Options.ValueOptionType.pixel)
                {
                    prop = null;
                    var r = new LengthValue(prop, context.strictMode);
                    r._setOption(json);
                    r.type = itype;
                    r.value = value.Value;
                    return r;
                }
            }
            // Reached for any type that does not fit the slot, such as pixel at position 0 or
            // percentage at position 1.
            ThrowConversionError(json, context, GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject);
            return null;
        }

    }

    /// <summary>
    /// Only an object is turned into a plot option; other non-null JSON is reported as a conversion
    /// error.
    /// </summary>
    internal class PlainValueConverter : CollectionJsonConverter<PlotConfigOption>
    {
        public PlainValueConverter(bool strictMode) : base(strictMode) { }

        public override PlotConfigOption _fromJson(JsonElement json, ExpressionOptions context)
        {
            if (JsonElementReader.IsNull(json))
                return null;

            if (JsonElementReader.IsObject(json))
                return new PlotOption(json, context.strictMode);

            ThrowConversionError(json, context, GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject);
            return null;
        }
    }

    /// <summary>
    /// Gives a list of data label options from either an array or a single object.
    /// </summary>
    internal class ItemListConverter : JsonConverterBase<List<DataLabelOptions2>>
    {
        public ItemListConverter(bool strictMode) : base(strictMode) { }

        public override List<DataLabelOptions2> _fromJson(JsonElement json, ExpressionOptions context)
        {
            List<DataLabelOptions2> def = new List<DataLabelOptions2>();
            if (JsonElementReader.IsNull(json))
                return new List<DataLabelOptions2>();

            if (JsonElementReader.IsArray(json))
            {
                foreach (var t in JsonElementReader.GetArray(json))
                {
                    // Null array elements are skipped, so [null, {...}] gives a one-entry list.
                    if (!JsonElementReader.IsNull(t))
                    {
                        if (JsonElementReader.IsObject(t))
                            ArrayExtensions.Push(def, OptionHelper.ApplyOption(new DataLabelOption2(null, context.strictMode), t, context));
                        else
                            ThrowConversionError(t, context, GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject);
                    }
                }
            }
            else
            {
                if (JsonElementReader.IsObject(json))
                    ArrayExtensions.Push(def, OptionHelper.ApplyOption(new DataLabelOption2(null, context.strictMode), json, context));
                else
                    ThrowConversionError(json, context, GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject);
            }

            return def;
        }
    }

    /// <summary>
    /// An object becomes a SortOptions with every property applied; an enum value sets only the
    /// order.
    /// </summary>
    internal class OrderConverter : CollectionJsonConverter<ISortOrder>
    {
        public OrderConverter(bool strictMode) : base(strictMode) { }

        public override ISortOrder _fromJson(JsonElement json, ExpressionOptions context)
        {
            JsonElement? prop;
            GrapeCity.DataVisualization.Options.OrderType order;
            if (JsonElementReader.IsNull(json))
                return null;

            if (JsonElementReader.IsObject(json))
            {
                prop = null;
                return OptionHelper.ApplyOption(new SortOptions(prop, context.strictMode), json, context);
            }

            // A JSON value that maps onto OrderType yields a non-null result here; any other value
            // falls through to the error.
            var s = ScriptOperators._toEnumValueOrNull(json, typeof(GrapeCity.DataVisualization.Options.OrderType));
            if (s != null)
            {
                prop = null;
                order = EnumHelpers._enumValueToEnum<GrapeCity.DataVisualization.Options.OrderType>(s.Value, typeof(GrapeCity.DataVisualization.Options.OrderType));
                return new SortOptions(prop, context.strictMode) { order = order };
            }

            ThrowConversionError(json, context, GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject);
            return null;
        }
    }

    internal class OrderListConverter : CollectionJsonConverter<List<ISortOrder>>
    {
        public OrderListConverter(bool strictMode) : base(strictMode) { }

        public override List<ISortOrder> _fromJson(JsonElement json, ExpressionOptions context)
        {
            // Each element is read with ReadOrder, which uses a fresh OrderConverter with this
            // converter's strict mode.
            return DynamicJsonConverter._toArrayOption(json, context, new List<ISortOrder>(), new JsonValueReader<ISortOrder>(ReadOrder), true);
        }

        private ISortOrder ReadOrder(JsonElement json, ExpressionOptions context)
        {
            return new OrderConverter(strictMode)._fromJson(json, context);
        }
    }

    /// <summary>
    /// Reads padding as a string, one number or an object, and returns a new Margins each time.
    /// </summary>
    internal class PaddingConverter2 : CollectionJsonConverter<IMargins>
    {
        public PaddingConverter2(bool strictMode) : base(strictMode) { }

        public override IMargins _fromJson(JsonElement json, ExpressionOptions context)
        {
            JsonElement? prop;
            double val;

            if (JsonElementReader.IsNull(json))
                return null;

            if (JsonElementReader.IsString(json))
            {
                // When the string cannot be parsed, the result is null and control falls through
                // past the number and object checks to the conversion error.
                Margin p = PaddingConverter._parse(JsonElementReader.GetText(json), context, true);
                if (p != null)
                {
                    prop = null;
                    return new Margins(prop, context.strictMode) { left = p.left, right = p.right, top = p.top, bottom = p.bottom };
                }
            }

            if (JsonElementReader.IsNumber(json))
            {

                val = JsonElementReader.GetNumber(json);
                prop = null;
                // One number fills all four sides, so 5 gives 5 on top, bottom, left and right.
                return new Margins(prop, context.strictMode) { top = val, bottom = val, left = val, right = val };
            }

            if (JsonElementReader.IsObject(json))
            {
                prop = null;
                return OptionHelper.ApplyOption(new Margins(prop, context.strictMode), json, context);
            }

            ThrowConversionError(json, context, GrapeCity.DataVisualization.Chart.ErrorCode.TypeObject);
            return null;
        }
    }
}
