/*
 * Holds static helpers for chart legends: geometry on polygons, segments, rectangles and ring
 * sectors, plus value hashing and option copying. Point-in-polygon tests first reject points
 * outside the bounding box, then cast a ray and count edge crossings. The sampling methods turn a
 * rectangle or a ring sector into one list of outline points, returned as a PointSeries2.
 * SerializeValue builds a hash key by walking an object's properties recursively.
 * PopulateFromDictionary copies dictionary or JsonElement option trees onto existing objects
 * through EnumHelpers getters and setters; no method keeps state between calls.
 */
using System;
using System.Text.Json;
using System.Linq;
using System.Collections;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PolygonHelper
    {
        /// <summary>
        /// True when width or height is zero or negative, so an inverted rectangle (right below
        /// Left) also counts as empty.
        /// </summary>
        public static bool IsEmptyRect(IRectangle rect)
        {
            return rect.right - rect.Left <= 0 || rect.bottom - rect.Top <= 0;
        }
        public static bool ContainsPoint(IPoint point, System.Collections.Generic.List<IPoint> polygon)
        {
            // This guard also keeps the polygon[0] reads below from throwing on an empty list.
            if (polygon.Count == 0)
            {
                return false;
            }
            var minX = polygon[0].X;
            var maxX = polygon[0].X;
            var minY = polygon[0].Y;
            var maxY = polygon[0].Y;
            for (int index = 1; index < polygon.Count; index += 1)
            {
                var vertex = polygon[index];
                minX = Math.Min(vertex.X, minX);
                maxX = Math.Max(vertex.X, maxX);
                minY = Math.Min(vertex.Y, minY);
                maxY = Math.Max(vertex.Y, maxY);
            }
            // Cheap bounding-box rejection; a point exactly on the box edge passes here and is
            // settled by the ray test.
            if (point.X < minX || point.X > maxX || point.Y < minY || point.Y > maxY)
            {
                return false;
            }
            bool inside = false;
            // Starting previous at the last vertex makes the first edge examined the closing edge
            // from the last vertex back to the first.
            int previous = polygon.Count - 1;
            for (int current = 0; current < polygon.Count; )
            {
                // An edge counts only when exactly one endpoint lies strictly above point.Y, so
                // horizontal edges never reach the division. The formula gives the X where the
                // edge meets the point's horizontal line, and a crossing to the right toggles the
                // result. Example: square (0,0),(2,0),(2,2),(0,2) with point (1,1): the edge at
                // x=0 is not to the right, the edge at x=2 is, so one toggle gives inside.
                if (polygon[current].Y > point.Y != polygon[previous].Y > point.Y && point.X < (polygon[previous].X - polygon[current].X) * (point.Y - polygon[current].Y) / (polygon[previous].Y - polygon[current].Y) + polygon[current].X)
                    inside = !inside;
                // Moves the edge forward so previous always trails current by one vertex.
                int last = current;
                current = last + 1;
                previous = last;
            }
            return inside;
        }
        /// <summary>
        /// Same even-odd test over parallel coordinate lists; xs must be non-empty and ys must have
        /// at least xs.Count entries, since both are read at the same indexes.
        /// </summary>
        public static bool ContainsPointXY(IPoint point, System.Collections.Generic.List<double> xs, System.Collections.Generic.List<double> ys)
        {
            var minX = xs[0];
            var maxX = xs[0];
            var minY = ys[0];
            var maxY = ys[0];
            for (int index = 1; index < xs.Count; index += 1)
            {
                minX = Math.Min(xs[index], minX);
                maxX = Math.Max(xs[index], maxX);
                minY = Math.Min(ys[index], minY);
                maxY = Math.Max(ys[index], maxY);
            }
            if (point.X < minX || point.X > maxX || point.Y < minY || point.Y > maxY)
            {
                return false;
            }
            bool inside = false;
            int previous = xs.Count - 1;
            for (int current = 0; current < xs.Count; )
            {
                if (ys[current] > point.Y != ys[previous] > point.Y && point.X < (xs[previous] - xs[current]) * (point.Y - ys[current]) / (ys[previous] - ys[current]) + xs[current])
                    inside = !inside;
                int last = current;
                current = last + 1;
                previous = last;
            }
            return inside;
        }
        /// <summary>
        /// Shoelace centroid: index runs from 1 through Count, and the modulo makes the last step
        /// pair the last vertex with the first. Example: triangle (0,0),(3,0),(0,3) gives area -4.5
        /// and sums -4.5 for both axes, so the centroid is (1,1).
        /// </summary>
        public static IPoint Centroid(System.Collections.Generic.List<double> xs, System.Collections.Generic.List<double> ys)
        {
            double area = 0;
            double centerX = 0;
            double centerY = 0;
            int index = 1;
            for (; index <= xs.Count; index += 1)
            {
                var x1 = xs[index % xs.Count];
                var y1 = ys[index % ys.Count];
                var x0 = xs[(index - 1) % xs.Count];
                var y0 = ys[(index - 1) % ys.Count];
                // Half the signed cross product of the edge; its sign is the reverse of the usual
                // shoelace term, but area and both sums share it, so it cancels at the division.
                var cross = (x1 * y0 - y1 * x0) / 2;
                area += cross;
                centerX += cross * (x1 + x0) / 3;
                centerY += cross * (y1 + y0) / 3;
            }
            // For a zero-area outline these double divisions give NaN or infinity rather than
            // throwing.
            centerX /= area;
            centerY /= area;
            return new Point2D(centerX, centerY);
        }
        /// <summary>
        /// Returns the distance from (px,py) to the segment between (x1,y1) and (x2,y2).
        /// </summary>
        public static double TriangleMinDistance(double x1, double y1, double x2, double y2, double px, double py)
        {
            var segment = Distance(x1, y1, x2, y2);
            var toStart = Distance(x1, y1, px, py);
            var toEnd = Distance(x2, y2, px, py);
            // Distances to both ends that sum exactly to the segment length mean the point lies on
            // the segment, so 0 is returned. The comparison is exact on doubles, so nearly
            // collinear points take the other branch.
            if (toEnd + toStart != segment)
            {
                // A zero-length segment is a single point, so the distance to it is the distance
                // to the start.
                if (segment <= 0)
                    return toStart;
                // By the law of cosines, the angle at the start is right or obtuse here, so the
                // start is the segment's nearest point.
                if (toEnd * toEnd >= segment * segment + toStart * toStart)
                    return toStart;
                // Mirror case: the angle at the end is right or obtuse, so the end is nearest.
                if (toStart * toStart >= segment * segment + toEnd * toEnd)
                    return toEnd;
                // The perpendicular foot falls inside the segment; Heron's formula gives the
                // triangle's area, and the height is 2·area/base. Example: segment (0,0)-(4,0) and
                // point (2,3): the area is 6, so the result is 12/4 = 3.
                var halfPerimeter = (segment + toStart + toEnd) / 2;
                var area = Math.Sqrt(halfPerimeter * (halfPerimeter - segment) * (halfPerimeter - toStart) * (halfPerimeter - toEnd));
                return 2 * area / segment;
            }
            else
                return 0;
        }
        private static double Distance(double x1, double y1, double x2, double y2)
        {
            return Math.Sqrt((x1 - x2) * (x1 - x2) + (y1 - y2) * (y1 - y2));
        }
        /// <summary>
        /// Null maps to an empty string without hashing. Dates and booleans get a type prefix
        /// before hashing, and other objects hash the concatenated serialized property entries and
        /// values, recursing into nested values.
        /// </summary>
        public static string SerializeValue(object value)
        {
            if (value == null)
            {
                return "";
            }
            if (DoubleHelper.TypeOf(value) == "number")
            {
                return HashString(NumberConverter.ToString(value));
            }
            if (DoubleHelper.TypeOf(value) == "date")
            {
                return HashString("date" + NumberConverter.ToDouble(value));
            }
            if (DoubleHelper.TypeOf(value) == "boolean")
            {
                return HashString("boolean" + NumberConverter.ToBoolean(value));
            }
            if (value != null)
            {
                var text = "";
                foreach (var property in EnumHelpers.properties(value, true, true, true, false, false))
                {
                    text = text + SerializeValue(property) + SerializeValue(EnumHelpers.getPropertyValue(value, property));
                }
                return HashString(text);
            }
            return null;
        }
        /// <summary>
        /// Null or empty input gives the fixed text "no-hash". On .NET Core, string hash codes vary
        /// between process runs, so these keys only compare meaningfully within one run.
        /// </summary>
        public static string HashString(string value)
        {
            if (value == null || value.Length == 0)
            {
                return "no-hash";
            }
            return ("" + value.GetHashCode());
        }
        /// <summary>
        /// Each of the four edges gets ceil(length/40) points, from its start up to but not
        /// including its end, whatever that edge's own length. Example: length 100 gives steps 0, 1
        /// and 2, at fractions 0, 0.4 and 0.8 of each edge, so 12 points in all. A length of zero
        /// or less gives an empty series.
        /// </summary>
        public static IPointSeries SampleRectangle(IRectangle rect, double length)
        {
            var xs = new System.Collections.Generic.List<double>();
            var ys = new System.Collections.Generic.List<double>();
            // The top-left corner is repeated so that looping over count-1 pairs also covers the
            // closing left edge.
            var corners = new System.Collections.Generic.List<System.ValueTuple<double, double>>
          {
            (rect.Left, rect.Top),
            (rect.right, rect.Top),
            (rect.right, rect.bottom),
            (rect.Left, rect.bottom),
            (rect.Left, rect.Top)
          };
            var count = corners.Count;
            for (int index = 0; index < count - 1; index += 1)
            {
                System.ValueTuple<double, double> start = corners[index];
                System.ValueTuple<double, double> end = corners[index + 1];
                for (int step = 0; step < length / 40; step += 1)
                {
                    xs.Add(start.Item1 + (end.Item1 - start.Item1) / (length / 40) * step);
                    ys.Add(start.Item2 + (end.Item2 - start.Item2) / (length / 40) * step);
                }
            }
            return new PointSeries2(xs, ys);
        }
        public static IPointSeries SampleEllipse(double startAngle, double endAngle, double innerRadius, double outerRadius, IPoint center, int pointCount)
        {
            var xs = new System.Collections.Generic.List<double>();
            var ys = new System.Collections.Generic.List<double>();
            var backXs = new System.Collections.Generic.List<double>();
            var backYs = new System.Collections.Generic.List<double>();
            double start = (startAngle);
            double end = (endAngle);
            double inner = (innerRadius);
            double outer = (outerRadius);
            int steps = (pointCount - 3);
            // steps/3 is integer division. Example: pointCount 33 gives steps 30, so delta is a
            // tenth of the angle span.
            var delta = (end - start) / (steps / 3);
            // If delta is too small to change start in double precision, it is scaled up by 36
            // until it does, so the loop below can advance.
            if (delta != 0)
                while (start + delta == start)
                    delta *= 36;
            // Angles are in radians. Samples include start and stop before end, and a reversed or
            // zero span takes no samples.
            for (double angle = start; angle < end; angle += delta)
            {
                var innerX = Math.Cos(angle) * inner + center.X;
                var innerY = Math.Sin(angle) * inner + center.Y;
                var outerX = Math.Cos(angle) * outer + center.X;
                var outerY = Math.Sin(angle) * outer + center.Y;
                xs.Add(innerX);
                ys.Add(innerY);
                backXs.Add(outerX);
                backYs.Add(outerY);
            }
            // When no angle was sampled, the start-angle inner and outer points are repeated steps
            // times, so callers still get a non-empty outline when steps is positive.
            if (xs.Count == 0)
            {
                var cos = Math.Cos(startAngle);
                var sin = Math.Sin(startAngle);
                var innerX = cos * inner + center.X;
                var innerY = sin * inner + center.Y;
                var outerX = cos * outer + center.X;
                var outerY = sin * outer + center.Y;
                for (int index = 0; index < steps; index += 1)
                {
                    xs.Add(innerX);
                    backXs.Add(outerX);
                    ys.Add(innerY);
                    backYs.Add(outerY);
                }
            }
            // The outline is closed as o0, the inner points, the last inner point again, then the
            // outer points reversed back to o0. Example: 10 samples per arc give 22 points.
            if (xs.Count > 0)
            {
                xs.Insert(0, backXs[0]);
                backXs.Add(xs[xs.Count - 1]);
                xs = xs.Concat(Enumerable.Reverse(backXs)).ToList();
                ys.Insert(0, backYs[0]);
                backYs.Add(ys[ys.Count - 1]);
                ys = ys.Concat(Enumerable.Reverse(backYs)).ToList();
            }
            return new PointSeries2(xs, ys);
        }
        /// <summary>
        /// Uses ==, which is reference equality unless AggregateValue declares its own operator.
        /// </summary>
        public static bool AreSameReference(AggregateValue first, AggregateValue second)
        {
            return first == second;
        }
        /// <summary>
        /// Non-dictionary values, null included, give false.
        /// </summary>
        public static bool DictionaryContains<TKey>(object value, TKey key)
        {
            if (value is IDictionary dictionary)
            {
                return dictionary.Contains(key);
            }
            return false;
        }
        /// <summary>
        /// A null list returns default(T), the same result Find gives when nothing matches, so
        /// callers cannot tell the two apart.
        /// </summary>
        public static T FindFirst<T>(System.Collections.Generic.List<T> list, Predicate<T> match)
        {
            if (list != null)
            {
                return list.Find(match);
            }
            return default(T);
        }
        public static bool ConvertToBool(object value)
        {
            return NumberConverter.ToBoolean(value);
        }
        /// <summary>
        /// Options that are not a dictionary are ignored without error.
        /// </summary>
        public static void PopulateFromDictionary(object target, object options)
        {
            if (options is IDictionary dictionary)
            {
                DecorateHelper(target, dictionary);
            }
        }
        /// <summary>
        /// Each key is used as a property name. JsonElement values go through the JSON path, and
        /// nested dictionaries are applied to the sub-object already held by that property. When
        /// that property is null, the nested options are dropped, because no object is created.
        /// </summary>
        static void DecorateHelper(object target, IDictionary options)
        {
            foreach (var k in options.Keys)
            {
                var str = k.ToString();
                var val = (object)options[k];
                if (val is JsonElement)
                {
                    JsonElement doc = (JsonElement)val;
                    DecorateHelperJson(target, doc, str);
                }
                else if (val is IDictionary dict)
                {
                    var subObject = EnumHelpers.getPropertyValue(target, str);
                    if (subObject != null)
                    {
                        DecorateHelper(subObject, dict);
                    }
                }
                else
                {
                    EnumHelpers.setPropertyValue(target, str, val);
                }
            }
        }
        /// <summary>
        /// A JSON object is applied member by member to the existing property value and is skipped
        /// when that value is null. Other kinds are converted to plain values first, then set.
        /// </summary>
        private static void DecorateHelperJson(object opts, JsonElement val, string prop)
        {
            if (val.ValueKind == JsonValueKind.Object)
            {
                var obj = EnumHelpers.getPropertyValue(opts, prop);
                if (obj != null)
                {
                    foreach (var v in val.EnumerateObject())
                    {
                        DecorateHelperJson(obj, v.Value, v.Name);
                    }
                }
            }
            else
            {
                EnumHelpers.setPropertyValue(opts, prop, JsonElementValue(val));
            }
        }
        /// <summary>
        /// Strings, numbers (as double) and booleans map to their values, and null or undefined map
        /// to null. Arrays become typed lists, and anything else is returned as the JsonElement
        /// itself.
        /// </summary>
        private static object JsonElementValue(JsonElement val)
        {
            static object getArray(JsonElement val)
            {
                if (val.ValueKind == JsonValueKind.Array)
                {
                    if (val.GetArrayLength() > 0)
                    {
                        // The first element picks the list type, and every item is read with that
                        // getter. A mixed array such as ["a", 1] makes GetString throw
                        // InvalidOperationException. Empty arrays, and arrays whose first element
                        // is an object, array or null, yield null.
                        var last = val[0];
                        switch (last.ValueKind)
                        {
                            case JsonValueKind.String:
                                {
                                    var items = new System.Collections.Generic.List<string>();
                                    foreach (var item in val.EnumerateArray())
                                    {
                                        items.Add(item.GetString());
                                    }
                                    return items;
                                }
                            case JsonValueKind.Number:
                                {
                                    var items = new System.Collections.Generic.List<double>();
                                    foreach (var item in val.EnumerateArray())
                                    {
                                        items.Add(item.GetDouble());
                                    }
                                    return items;
                                }
                            case JsonValueKind.True:
                            case JsonValueKind.False:
                                {
                                    var items = new System.Collections.Generic.List<bool>();
                                    foreach (var item in val.EnumerateArray())
                                    {
                                        items.Add(item.GetBoolean());
                                    }
                                    return items;
                                }
                        }
                    }
                }
                return null;
            }
            switch (val.ValueKind)
            {
                case JsonValueKind.Array:
                    return getArray(val);
                case JsonValueKind.String:
                    return val.GetString();
                case JsonValueKind.Number:
                    return val.GetDouble();
                case JsonValueKind.True:
                case JsonValueKind.False:
                    return val.GetBoolean();
                case JsonValueKind.Null:
                case JsonValueKind.Undefined:
                    return null;
            }
            return val;
        }
        /// <summary>
        /// Returns false when either list is null, even if both are. Elements are compared with
        /// exact !=, so NaN entries never match and 0.0 equals -0.0.
        /// </summary>
        public static bool AreListsEqual(System.Collections.Generic.List<double> first, System.Collections.Generic.List<double> second)
        {
            if (first == null || second == null)
            {
                return false;
            }
            if (first.Count != second.Count)
            {
                return false;
            }
            for (int index = 0, count = first.Count; index < count; index += 1)
            {
                if (first[index] != second[index])
                {
                    return false;
                }
            }
            return true;
        }
    }
}
