/*
 * Fills existing objects from JSON objects by reflection and offers checked readers over
 * System.Text.Json elements. PopulateObject walks each JSON property and matches it to a writable
 * property of the same name. The value then goes either to a converter built by CreateConverter
 * from a ValueConverterAttribute or to ConvertJsonValue's direct mapping. Errors from reflective
 * calls are unwrapped to their innermost cause before being rethrown.
 */
using GrapeCity.DataVisualization.Chart;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ObjectPopulator
    {
        /// <summary>
        /// Returns a unchanged when it is null, d is absent or d is not a JSON object; otherwise it
        /// changes and returns the same instance. Work stops at the first failing property, so
        /// properties assigned before it keep their new values.
        /// </summary>
        public static T PopulateObject<T>(T a, JsonElement? d, ExpressionOptions c = null)
        {
            if (a == null || !d.HasValue || d.Value.ValueKind != JsonValueKind.Object)
            {
                return a;
            }
            // Converters are always called with options, so an absent one is replaced by a new
            // ExpressionOptions built with null.
            if (c == null)
            {
                c = new ExpressionOptions(null);
            }
            foreach (var properties in d.Value.EnumerateObject())
            {
                try
                {
                    // The lookup uses the runtime type and the JSON name as written, so a match
                    // needs the same case; JSON names with no matching or settable property are
                    // skipped.
                    var e = a.GetType().GetProperty(properties.Name);
                    if (e == null || !e.CanWrite)
                    {
                        continue;
                    }
                    var f = ObjectPopulator.CreateConverter<object>(e);
                    if (f != null)
                    {
                        // The converter's _fromJson method is found by name and called with the
                        // element and the options, and its result is converted to the property's
                        // type.
                        var g = f.GetType().GetMethod("_fromJson");
                        var h = g.Invoke(f, new object[] { properties.Value, c });
                        h = OptionReflectionHelper.ConvertValue(h, e.PropertyType);
                        e.SetValue(a, h);
                    }
                    else
                    {
                        e.SetValue(a, ObjectPopulator.ConvertJsonValue(properties.Value, e.PropertyType));
                    }
                }
                catch (Exception ex)
                {
                    // Reflection wraps exceptions thrown inside invoked members, so the innermost
                    // cause is rethrown in place of the wrapper.
                    if (ex is TargetInvocationException)
                    {
                        ex = ObjectPopulator.GetInnermostException((TargetInvocationException) ex);
                    }
                    throw ex;
                }
            }
            return a;
        }

        /// <summary>
        /// Follows InnerException through nested TargetInvocationException layers and returns the
        /// first inner exception that is not one.
        /// </summary>
        private static Exception GetInnermostException(TargetInvocationException a)
        {
            if (a.InnerException is TargetInvocationException e)
            {
                return GetInnermostException(e);
            }
            return a.InnerException;
        }

        /// <summary>
        /// Returns default(T) when the member has no ValueConverterAttribute. Otherwise it picks
        /// the ConverterType constructor that matches the attribute arguments and converts each
        /// argument to the type of the parameter at the same position. It fills any trailing
        /// parameters with their declared defaults and then invokes the constructor; two arguments
        /// against a three-parameter constructor give the third its default.
        /// </summary>
        public static T CreateConverter<T>(MemberInfo a)
        {
            var d = a.GetCustomAttribute(typeof(ValueConverterAttribute));
            if (d == null)
            {
                return default(T);
            }
            var b = (ValueConverterAttribute) d;
            var c = OptionReflectionHelper.FindMatchingConstructor(b.ConverterType, b.ConverterArguments);
            var e = c.GetParameters();
            var f = new List<object>(b.ConverterArguments);
            for (var g = 0; g < f.Count; ++g)
            {
                f[g] = OptionReflectionHelper.ConvertValue(f[g], e[g].ParameterType);
            }
            if (f.Count < e.Length)
            {
                for (var h = f.Count; h < e.Length; ++h)
                {
                    f.Add(e[h].DefaultValue);
                }
            }
            return (T) c.Invoke(f.ToArray());
        }

        /// <summary>
        /// Checks the value kind in order and returns at the first match; a pair that no branch
        /// accepts, such as a number for a bool or a string for an int, ends in
        /// ChartFormatException with FromJsonUnknownValue.
        /// </summary>
        private static object ConvertJsonValue(JsonElement a, Type b)
        {
            // Only a plain double target reads the JsonNonFiniteNumbers strings as non-finite
            // values; a double? target and every other string go on to the string branches below.
            if (a.ValueKind == JsonValueKind.String && b == typeof(double))
            {
                switch (a.GetString())
                {
                    case JsonNonFiniteNumbers.NaN: return double.NaN;
                    case JsonNonFiniteNumbers.NegativeInfinity: return double.NegativeInfinity;
                    case JsonNonFiniteNumbers.PositiveInfinity: return double.PositiveInfinity;
                }
            }
            if (a.ValueKind == JsonValueKind.Number)
            {
                // An object target gets a double, so 3 becomes 3.0 there but int 3 for an int
                // property; enum targets read the number with GetInt32, which throws
                // FormatException for a fractional value.
                if (b == typeof(double) || b == typeof(double?) || b == typeof(object))
                {
                    return a.GetDouble();
                }
                if (b == typeof(int) || b == typeof(int?) || OptionReflectionHelper.IsEnumType(b))
                {
                    return a.GetInt32();
                }
                if (b == typeof(long) || b == typeof(long?))
                {
                    return a.GetInt64();
                }
                if (b == typeof(float) || b == typeof(float?))
                {
                    return a.GetSingle();
                }
                if (b == typeof(decimal) || b == typeof(decimal?))
                {
                    return a.GetDecimal();
                }
            }
            if (a.ValueKind == JsonValueKind.String)
            {
                if (OptionReflectionHelper.IsEnumType(b))
                {
                    return Enum.Parse(OptionReflectionHelper.GetEnumType(b), a.GetString());
                }
                if (b == typeof(string) || b == typeof(object))
                {
                    return a.GetString();
                }
            }
            if (a.ValueKind == JsonValueKind.True || a.ValueKind == JsonValueKind.False)
            {
                if (b == typeof(bool) || b == typeof(object))
                {
                    return a.GetBoolean();
                }
            }
            // A JSON null yields null whatever the target type; after that, an object target
            // receives arrays and objects as the raw JsonElement.
            if (a.ValueKind == JsonValueKind.Null)
            {
                return null;
            }
            if (b == typeof(object))
            {
                return a;
            }
            throw new ChartFormatException(ErrorCode.FromJsonUnknownValue);
        }
    }

    internal class JsonElementReader
    {
        public static bool IsBoolean(JsonElement a)
        {
            return a.ValueKind == JsonValueKind.True || a.ValueKind == JsonValueKind.False;
        }

        public static bool IsNumber(JsonElement a)
        {
            return a.ValueKind == JsonValueKind.Number;
        }

        public static bool IsString(JsonElement a)
        {
            return a.ValueKind == JsonValueKind.String;
        }

        public static bool IsUndefined(JsonElement a)
        {
            return a.ValueKind == JsonValueKind.Undefined;
        }

        public static bool IsObject(JsonElement a)
        {
            return a.ValueKind == JsonValueKind.Object;
        }

        public static bool IsArray(JsonElement a)
        {
            return a.ValueKind == JsonValueKind.Array;
        }

        public static bool IsNull(JsonElement? a)
        {
            return !a.HasValue || a.Value.ValueKind == JsonValueKind.Null;
        }

        /// <summary>
        /// Returns true only for an object with no properties: the loop returns false at the first
        /// property, and non-objects also give false.
        /// </summary>
        public static bool HasAnyProperty(JsonElement a)
        {
            if (IsObject(a))
            {
                foreach (var enumeratedObject in a.EnumerateObject())
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        public static double GetNumber(JsonElement a)
        {
            if (!IsNumber(a))
            {
                throw new ChartTypeException(ErrorCode.FromJsonUnknownValue);
            }
            return a.GetDouble();
        }

        /// <summary>
        /// The kind check accepts any number, but GetInt32 then throws FormatException for a value
        /// such as 2.5 or one outside the Int32 range.
        /// </summary>
        public static int GetInteger(JsonElement a)
        {
            if (!IsNumber(a))
            {
                throw new ChartTypeException(ErrorCode.FromJsonUnknownValue);
            }
            return a.GetInt32();
        }

        public static string GetText(JsonElement a)
        {
            if (!IsString(a))
            {
                throw new ChartTypeException(ErrorCode.FromJsonUnknownValue);
            }
            return a.GetString();
        }

        public static bool GetBoolean(JsonElement a)
        {
            if (!IsBoolean(a))
            {
                throw new ChartTypeException(ErrorCode.FromJsonUnknownValue);
            }
            return a.GetBoolean();
        }

        public static ScriptDate GetDateOrNull(JsonElement a)
        {
            return null;
        }

        public static List<JsonElement> GetArray(JsonElement a)
        {
            if (!IsArray(a))
            {
                throw new ChartTypeException(ErrorCode.FromJsonUnknownValue);
            }
            List<JsonElement> b = new List<JsonElement>(a.GetArrayLength());
            foreach (var item in a.EnumerateArray())
            {
                ArrayExtensions.Push(b, item);
            }
            return b;
        }

        /// <summary>
        /// Throws when a is not an object or lacks the property, because HasProperty is checked
        /// first; names are matched case-sensitively.
        /// </summary>
        public static JsonElement GetProperty(JsonElement a, string b)
        {
            if (!HasProperty(a, b))
            {
                throw new ChartTypeException(ErrorCode.FromJsonUnknownValue);
            }
            return a.GetProperty(b);
        }

        /// <summary>
        /// Returns null only when a itself is absent; a present element that lacks the property
        /// still throws through GetProperty.
        /// </summary>
        public static JsonElement? GetPropertyOrNull(JsonElement? a, string b)
        {
            if (!a.HasValue)
            {
                return null;
            }
            return GetProperty(a.Value, b);
        }

        /// <summary>
        /// Non-objects answer false here, since TryGetProperty throws InvalidOperationException for
        /// any other kind.
        /// </summary>
        public static bool HasProperty(JsonElement a, string b)
        {
            if (!IsObject(a))
            {
                return false;
            }
            return a.TryGetProperty(b, out var _);
        }

        public static bool HasNullableProperty(JsonElement? a, string b)
        {
            if (!a.HasValue)
            {
                return false;
            }
            return HasProperty(a.Value, b);
        }

        /// <summary>
        /// Calls b for each array element with its zero-based position, so the second item arrives
        /// with index 1; a null callback or a non-array throws before any call.
        /// </summary>
        public static void ForEachItem(JsonElement a, IndexedAction<JsonElement> b)
        {
            if (!IsArray(a) || b == null)
            {
                throw new ChartTypeException(ErrorCode.FromJsonUnknownValue);
            }
            int c = 0;
            foreach (var item in a.EnumerateArray())
            {
                b(item, c++);
            }
        }

        /// <summary>
        /// Calls b with each property's value first and its name second, in document order; a null
        /// callback or a non-object throws before any call.
        /// </summary>
        public static void ForEachProperty(JsonElement a, NamedAction<JsonElement> b)
        {
            if (!IsObject(a) || b == null)
            {
                throw new ChartTypeException(ErrorCode.FromJsonUnknownValue);
            }
            foreach (var jsonProperty in a.EnumerateObject())
            {
                b(jsonProperty.Value, jsonProperty.Name);
            }
        }
    }
}
