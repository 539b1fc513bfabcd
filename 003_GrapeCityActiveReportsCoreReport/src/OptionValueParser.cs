/*
 * Converters for single nullable values and for integer lists read from JSON. Null input gives the
 * configured default, and a value of the wrong kind is reported through ThrowConversionError; if
 * that does not throw, the default is returned as well.
 */
using System;
using System.Text.Json;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NullableBoolJsonConverter : JsonConverterBase<bool?>
    {
        /// <summary>
        /// Returned both for JSON null and, in non-strict mode, for non-boolean input.
        /// </summary>
        private bool? _defVal;

        public NullableBoolJsonConverter(bool strictMode, bool? defVal = null) : base(strictMode)
        {
            _defVal = defVal;
        }

        public override bool? _fromJson(JsonElement element, ExpressionOptions utils)
        {
            if (JsonElementReader.IsNull(element))
            {
                return _defVal;
            }

            if (JsonElementReader.IsBoolean(element))
            {
                return JsonElementReader.GetBoolean(element);
            }
            ThrowConversionError(element, utils, ErrorCode.ExpectedBool);

            return _defVal;
        }
    }

    internal class NullableIntJsonConverter : JsonConverterBase<int?>
    {
        private Type _enumType;
        private int? _defVal;

        public NullableIntJsonConverter(bool strictMode, Type enumType, int? defVal = null) : base(strictMode)
        {
            _enumType = enumType;
            _defVal = defVal;
        }

        public override int? _fromJson(JsonElement element, ExpressionOptions utils)
        {
            if (JsonElementReader.IsNull(element))
            {
                return _defVal;
            }

            if (JsonElementReader.IsString(element) || JsonElementReader.IsNumber(element))
            {
                // Strings and numbers both go to the enum lookup for _enumType, and a null result
                // is treated like any other unusable input.
                var val = ScriptOperators._toEnumValueOrNull(element, _enumType);
                if (val != null)
                {
                    return val;
                }
            }

            ThrowConversionError(element, utils);

            return _defVal;
        }
    }

    internal class IntListJsonConverter : JsonConverterBase<List<int>>
    {
        public IntListJsonConverter(bool strictMode) : base(strictMode)
        {
        }

        public override List<int> _fromJson(JsonElement element, ExpressionOptions utils)
        {
            // With null as the default, a null element or a list with no readable numbers gives
            // null rather than an empty list.
            var list = DynamicJsonConverter._toArrayOption<double?>(element, utils, null, _parser, true);
            // Skipping is on, so every remaining entry has a value; the cast truncates toward
            // zero, so 2.7 becomes 2 and -2.7 becomes -2.
            return list != null ? ArrayExtensions.Map(list, x => (int)x.Value) : null;
        }

        private double? _parser(JsonElement element, ExpressionOptions utils)
        {
            // A new converter is built for each element and reports failures with
            // Expected2DNumberArray.
            return new NullableDoubleConverter(strictMode, null, true, ErrorCode.Expected2DNumberArray)._fromJson(element, utils);
        }
    }
}
