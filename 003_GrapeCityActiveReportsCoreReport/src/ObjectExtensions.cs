/*
 * Extension helpers that turn a loosely typed object into a string, a List<T> or a single T.
 * asArray returns an existing List<T> as it is. Otherwise it rebuilds a list from a type whose
 * name matches a fixed text, either by casting the items of a List<object> or by reading a count
 * property and an indexer through reflection. As<T> maps null to default and wraps values when
 * AggregateValue is requested.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #pragma warning disable 1591

    static internal class ObjectExtensions
    {
        public static string toString(this object value)
        {
            // A null value throws NullReferenceException, because the extension call still runs on
            // null.
            return value.ToString();
        }

        public static List<T> asArray<T>(this object value)
        {
            List<T> list = value as List<T>;
            if (list != null)
            {
                return list;
            }
            // A null value throws NullReferenceException at GetType. The runtime type is matched
            // by its Name only, not its namespace, and any other type reaches the
            // InvalidOperationException below.
            if (value.GetType().Name == TextResources.DecodeText("", 63150))
            {
                List<T> result = new List<T>();
                List<object> objects = value as List<object>;
                if (objects != null)
                {
                    foreach (object item in objects)
                    {
                        result.Add((T) item);
                    }
                }
                else
                {
                    // Both properties are looked up by name on the runtime type, and the count is
                    // unboxed to int. Each element is read through the indexer with a one-slot
                    // argument array holding the index, then cast to T, which throws
                    // InvalidCastException on a mismatch.
                    int count = (int) value.GetType().GetProperty(TextResources.DecodeText("", 63050)).GetValue(value);
                    PropertyInfo indexer = value.GetType().GetProperty(TextResources.DecodeText("", 57906));
                    for (int index = ChartDataLoader.GetIntValue(0); index < count; index += ChartDataLoader.GetIntValue(1))
                    {
                        object[] arguments = new object[ChartDataLoader.GetIntValue(1)];
                        arguments[ChartDataLoader.GetIntValue(0)] = index;
                        result.Add((T) indexer.GetValue(value, arguments));
                    }
                }
                return result;
            }
            throw new InvalidOperationException(TextResources.DecodeText("", 58467));
        }

        public static T As<T>(this object value)
        {
            if (!(value != null ? true : false))
            {
                return default(T);
            }
            if (typeof(T) == typeof(AggregateValue))
            {
                // Requesting AggregateValue wraps value in a new one with a null second argument,
                // even when value already is an AggregateValue; other target types are cast
                // directly.
                return (T) (object) new AggregateValue(value, null);
            }
            return (T) value;
        }
    }

    #pragma warning restore 1591
}
