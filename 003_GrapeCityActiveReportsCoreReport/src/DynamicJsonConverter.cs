/*
 * Converts a JSON value into a typed list whose element kind is picked by a type string: "string",
 * "number", "boolean" or "dict". _fromJson sends arrays, and single values when these are allowed,
 * through _getArray, which calls one reader per kind. Each reader reports elements of the wrong
 * kind through ThrowConversionError, and when that returns in non-strict mode it simply leaves
 * them out. The static _toArrayOption helper does the same wrapping for any element reader passed
 * in and falls back to a default when nothing usable is left.
 */
using System.Text.Json;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DynamicJsonConverter : JsonConverterBase<object>
    {
        private string _type; // string, number, boolean, dict
        /// <summary>
        /// When false, only a JSON array is accepted, and any other non-null value is a conversion
        /// error.
        /// </summary>
        private bool _allowSingle;

        public DynamicJsonConverter(bool strictMode, string type, bool allowSingle = true) : base(strictMode)
        {
            _type = type;
            _allowSingle = allowSingle;
        }

        public override object _fromJson(JsonElement element, ExpressionOptions utils)
        {
            if (JsonElementReader.IsNull(element))
            {
                return null;
            }

            if (JsonElementReader.IsArray(element))
            {
                return _getArray(JsonElementReader.GetArray(element), _type, utils);
            }

            if (_allowSingle)
            {
                List<JsonElement> list = new List<JsonElement>();
                // For "dict" a single value must be a JSON object, so a string or number here is
                // rejected rather than wrapped.
                if (_type == "dict")
                {
                    if (JsonElementReader.IsObject(element))
                    {
                        list = new List<JsonElement> { element };
                    }
                    else
                    {
                        ThrowConversionError(element, utils);
                        // Reached only in non-strict mode, since ThrowConversionError throws
                        // otherwise.
                        return null;
                    }
                }
                else
                {
                    list = new List<JsonElement> { element };
                }
                return _getArray(list, _type, utils);
            }
            else
            {
                ThrowConversionError(element, utils);
                return null;
            }
        }

        private object _getArray(List<JsonElement> list, string type, ExpressionOptions utils)
        {
            if (type == "boolean")
            {
                return _getBoolArray(list, utils);
            }
            if (type == "number")
            {
                return _getNumberArray(list, utils);
            }
            if (type == "string")
            {
                return _getStrArray(list, utils);
            }
            if (type == "dict")
            {
                return _getDictArray(list);
            }

            // Any other type string throws whatever the strict setting, unlike element mismatches,
            // which only throw in strict mode.
            throw new ChartFormatException(ErrorCode.NotSupported);
        }

        private List<string> _getStrArray(List<JsonElement> list, ExpressionOptions utils)
        {
            var vals = new List<string>();
            foreach (var ele in list)
            {
                if (JsonElementReader.IsString(ele))
                {
                    var val = JsonElementReader.GetText(ele);
                    vals.Add(val);
                    continue;
                }
                else
                {
                    // In non-strict mode the element is skipped, so ["a", 1, "b"] gives ["a",
                    // "b"].
                    ThrowConversionError(ele, utils, ErrorCode.ExpectedString);
                }
            }

            return vals;
        }

        private List<double> _getNumberArray(List<JsonElement> list, ExpressionOptions utils)
        {
            var vals = new List<double>();
            foreach (var ele in list)
            {
                if (JsonElementReader.IsNumber(ele))
                {
                    vals.Add(JsonElementReader.GetNumber(ele));
                    continue;
                }
                else
                {
                    ThrowConversionError(ele, utils, ErrorCode.ExpectedNumber);
                }
            }

            return vals;
        }

        private List<bool> _getBoolArray(List<JsonElement> list, ExpressionOptions utils)
        {
            var vals = new List<bool>();
            foreach (var ele in list)
            {
                if (JsonElementReader.IsBoolean(ele))
                {
                    vals.Add(JsonElementReader.GetBoolean(ele));
                    continue;
                }
                else
                {
                    ThrowConversionError(ele, utils, ErrorCode.ExpectedBool);
                }
            }

            return vals;
        }

        /// <summary>
        /// Unlike the other readers, this one does no per-element check here and takes no utils, so
        /// the strict setting is not consulted.
        /// </summary>
        private List<Dictionary<string, object>> _getDictArray(List<JsonElement> list)
        {
            return OptionHelper.ToDictionaryList(list);
        }


        public static List<T> _toArrayOption<T>(
        JsonElement element,
        ExpressionOptions utils,
        List<T> defVal,
        JsonValueReader<T> getValue,
        bool skipInvalidItems = true)
        {
            // A JSON null gives back defVal itself, not an empty list.
            if (JsonElementReader.IsNull(element))
            {
                return defVal;
            }

            var ele = new List<JsonElement>();
            if (!JsonElementReader.IsArray(element))
                ele.Add(element);
            else
                ele = JsonElementReader.GetArray(element);

            var list = new List<T>();
            foreach (var item in ele)
            {
                var val = getValue(item, utils);
                // Null results are dropped when skipInvalidItems is true and kept otherwise.
                if (!(val == null && skipInvalidItems))
                    list.Add(val);
            }

            // An empty result also falls back to defVal: [] returns defVal, and so does an array
            // whose every item reads as null while skipping is on.
            return list.Count > 0 ? list : defVal;
        }
    }
}
