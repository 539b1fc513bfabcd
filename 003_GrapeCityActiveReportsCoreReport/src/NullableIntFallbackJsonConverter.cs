/*
 * Holds two converters: one extends NullableIntJsonConverter so booleans are accepted ahead of the
 * base rules, and one reads ranges into a list of TitledRangeOption objects. The first maps true
 * to null and false to 0. Every other kind, null included, is passed to the base converter with
 * its enumType and defaultValue.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Text.Json;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NullableIntFallbackJsonConverter : NullableIntJsonConverter
    {
        public NullableIntFallbackJsonConverter(bool strictMode, Type enumType, int? defaultValue = null) : base(strictMode, enumType, defaultValue) {}

        public override int? _fromJson(JsonElement json, ExpressionOptions options)
        {
            if (JsonElementReader.IsBoolean(json))
            {
                if (JsonElementReader.GetBoolean(json))
                {
                    return null;
                }

                return 0;
            }

            return base._fromJson(json, options);
        }
    }

    /// <summary>
    /// A single non-array element is wrapped into a one-element list, so one object and an array
    /// holding that object give the same result.
    /// </summary>
    internal class ObjectListJsonConverter : JsonConverterBase<List<IRangeOption>>
    {
        public ObjectListJsonConverter(bool strictMode) : base(strictMode) {}

        public override List<IRangeOption> _fromJson(JsonElement json, ExpressionOptions options)
        {
            IRangeOption value = default;
            if (JsonElementReader.IsNull(json))
            {
                return null;
            }

            List<JsonElement> items;
            if (JsonElementReader.IsArray(json))
            {
                items = JsonElementReader.GetArray(json);
            }
            else
            {
                items = new List<JsonElement>(){json};
            }

            var result = new List<IRangeOption>();
            foreach (var item in items)
            {
                // A top-level null returns null above, but a null element ends reading here:
                // ranges parsed so far are returned and later elements are ignored, so an array of
                // object, null, object yields one range.
                if (JsonElementReader.IsNull(item))
                {
                    return result;
                }

                if (JsonElementReader.IsObject(item))
                {
                    value = OptionHelper.ApplyOption<TitledRangeOption>(new TitledRangeOption(null, options.strictMode), item, options);
                    result.Push(value);
                }
                else
                {
                    // Non-object elements are reported; if the error call comes back, they are
                    // skipped and reading continues.
                    ThrowConversionError(item, options, ErrorCode.WrongDataType);
                }
            }

            return result;
        }
    }
}
