/*
 * Shared chart helpers: a culture-aware formatter that can show numbers or text as dates, a
 * disposable scope that pairs a region begin and end on a ChartLayout for a mouse handler, a
 * string list that pads rather than failing on indexes, and small range, enumeration and
 * polar-coordinate helpers. The formatter takes its culture from a SharpGraphPropertyHolder when
 * one is given. The nested types share no state, so each can be used on its own.
 */
using GrapeCity.ActiveReports.Chart;
using GrapeCity.ActiveReports.Chart.Graphics;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;

namespace ActiveReports.Chart.Internal
{
    internal static class ChartHelpers
    {
        internal struct FlaggedValue
        {
            public bool Flag;
            public double Value;

            public FlaggedValue(bool flag, double value)
            {
                Flag = flag;
                Value = value;
            }
        }

        /// <summary>
        /// Serves as both provider and formatter. When it is passed to string.Format, GetFormat
        /// returns this instance for ICustomFormatter, so every placeholder goes through Format
        /// along with its format specifier.
        /// </summary>
        internal sealed class ChartFormatter : IFormatProvider, ICustomFormatter
        {
            private readonly SharpGraphPropertyHolder propertyHolder;

            /// <summary>
            /// With no property holder the thread's current culture is used, so a formatter built
            /// with null still works.
            /// </summary>
            private CultureInfo Culture
            {
                get
                {
                    if (propertyHolder == null)
                    {
                        return CultureInfo.CurrentCulture;
                    }
                    return propertyHolder.Culture;
                }
            }

            public ChartFormatter(SharpGraphPropertyHolder holder)
            {
                propertyHolder = holder;
            }

            public object GetFormat(Type formatType)
            {
                if (formatType == typeof(ICustomFormatter))
                {
                    return this;
                }
                return null;
            }

            public string Format(string format, object arg, IFormatProvider formatProvider)
            {
                // A placeholder with no specifier arrives with format null and is formatted
                // through the composite format from resource 4204 in the chart culture.
                if (format == null)
                {
                    return string.Format(Culture, ResourceStrings.GetString(4204), arg);
                }
                // A specifier that starts with the resource 4174 prefix shows the value as a date.
                // One leading character is removed, a second one is removed if the prefix repeats,
                // and the rest is used as the date format.
                if (format.StartsWith(ResourceStrings.GetString(4174)))
                {
                    format = format.Substring(1);
                    if (format.StartsWith(ResourceStrings.GetString(4174)))
                    {
                        format = format.Substring(1);
                    }
                    if (arg != null)
                    {
                        double oaDate;
                        // Numeric text is read as an OLE Automation date, so 1.5 means one and a
                        // half days after that format's base date. Other text is tried as a date
                        // in the chart culture, and text that is neither is returned unchanged.
                        if (double.TryParse(arg.ToString(), out oaDate))
                        {
                            return DateTime.FromOADate(oaDate).ToString(format, Culture);
                        }
                        if (DateTime.TryParse(arg.ToString(), Culture, DateTimeStyles.None, out DateTime value))
                        {
                            return value.ToString(format, Culture);
                        }
                        return arg.ToString();
                    }
                    return string.Empty;
                }
                // Without the prefix, numbers, dates and other IFormattable values take the
                // specifier directly in the chart culture.
                if (arg is IFormattable)
                {
                    return ((IFormattable)arg).ToString(format, Culture);
                }
                if (arg != null)
                {
                    // Other objects are tried as date text so that the specifier can still apply;
                    // otherwise their plain text is returned, and null gives an empty string.
                    if (DateTime.TryParse(arg.ToString(), Culture, DateTimeStyles.None, out DateTime value2))
                    {
                        return value2.ToString(format, Culture);
                    }
                    return arg.ToString();
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Scopes a mouse handler across a drawing step. The constructor calls BeginRegion on the layout,
        /// and Dispose makes the matching call, so use it in a using block.
        /// </summary>
        internal sealed class MouseHandlerSession : IDisposable
        {
            private IMouseHandler handler;

            private ChartLayout layout;

            private DrawParams drawParams;

            private int index;

            private bool hasIndex;

            /// <summary>
            /// BeginRegion runs only when both the handler and the layout are non-null, and Dispose
            /// checks the same pair, which keeps begin and end calls matched. A null handler makes
            /// the whole session do nothing.
            /// </summary>
            public MouseHandlerSession(IMouseHandler mouseHandler, ChartLayout chartLayout)
            {
                handler = mouseHandler;
                layout = chartLayout;
                if (handler != null)
                {
                    if (layout != null)
                    {
                        chartLayout.BeginRegion();
                    }
                }
            }

            /// <summary>
            /// Disposing a session built with an index ends a point region for that index instead
            /// of a plain region.
            /// </summary>
            public MouseHandlerSession(IMouseHandler mouseHandler, ChartLayout chartLayout, int handlerIndex)
                : this(mouseHandler, chartLayout)
            {
                index = handlerIndex;
                hasIndex = true;
            }

            public MouseHandlerSession(IMouseHandler mouseHandler, ChartLayout chartLayout, DrawParams parameters)
                : this(mouseHandler, chartLayout)
            {
                drawParams = parameters;
            }

            /// <summary>
            /// A null element yields a null handler, so no region is begun or ended.
            /// </summary>
            public MouseHandlerSession(ChartElement element, ChartLayout chartLayout)
                : this(element != null ? element.MouseHandler : null, chartLayout)
            {
            }

            public MouseHandlerSession(ChartElement element, ChartLayout chartLayout, DrawParams parameters)
                : this(element, chartLayout)
            {
                drawParams = parameters;
            }

            public MouseHandlerSession(ChartElement element, ChartLayout chartLayout, int handlerIndex)
                : this(element, chartLayout)
            {
                index = handlerIndex;
                hasIndex = true;
            }

            public void Dispose()
            {
                if (handler != null)
                {
                    if (layout != null)
                    {
                        // DrawParams takes precedence over an index, and the plain EndRegion overload is
                        // used only when neither was given.
                        if (drawParams != null)
                        {
                            layout.EndRegion(handler, drawParams);
                            return;
                        }
                        if (hasIndex)
                        {
                            layout.EndPointRegion(handler, index);
                            return;
                        }
                        layout.EndRegion(handler);
                    }
                }
            }
        }

        /// <summary>
        /// Reads never throw: any index outside the list returns an empty string.
        /// </summary>
        internal sealed class TextCollection : CollectionBase
        {
            public string this[int index]
            {
                get
                {
                    if (index < 0
                        || index >= base.List.Count)
                        return string.Empty;

                    return (string)base.List[index];
                }

                set
                {
                    // Writing past the end pads with empty strings first. With two items, setting
                    // index 4 adds empty strings at 2, 3 and 4 and then stores the value at 4.
                    while (base.List.Count <= index)
                    {
                        base.List.Add(string.Empty);
                    }
                    base.List[index] = value;
                }
            }

            public TextCollection()
            {
            }

            public TextCollection(string[] items)
            {
                AddRange(items);
            }

            public int Add(string value)
            {
                return base.List.Add(value);
            }

            public void AddRange(string[] items)
            {
                // The list is cleared first, so AddRange replaces the contents rather than
                // appending, and null entries are stored as empty strings.
                base.Clear();
                string[] array = items;
                foreach (string value in array)
                {
                    base.List.Add(value ?? string.Empty);
                }
            }

            public int IndexOf(string value)
            {
                return base.List.IndexOf(value);
            }
        }

        /// <summary>
        /// Tests a half-open range whose bounds may come in either order: the lower bound is
        /// included and the upper one excluded. So IsInRange(5, 10, 5) is true, while IsInRange(10,
        /// 5, 10) is false.
        /// </summary>
        public static bool IsInRange(double value, double bound1, double bound2)
        {
            double lower = Math.Min(bound1, bound2);
            if (lower > value)
            {
                return false;
            }
            double upper = Math.Max(bound1, bound2);
            if (upper <= value)
            {
                return false;
            }
            return true;
        }
        public static void ForEach<T>(this IEnumerable<T> items, Action<T> action)
        {
            // The check runs before enumeration starts, so a null action fails without touching
            // the sequence.
            if (action == null)
            {
                throw new ArgumentNullException(ResourceStrings.GetString(4332));
            }
            IEnumerator<T> enumerator = items.GetEnumerator();
            try
            {
                while (enumerator.MoveNext())
                {
                    T current = enumerator.Current;
                    action(current);
                }
            }
            finally
            {
                // The enumerator is disposed even when the action throws partway through.
                if (enumerator != null)
                {
                    enumerator.Dispose();
                }
            }
        }

        /// <summary>
        /// The angle is in radians, so radius 2 at angle π/2 gives roughly (0, 2).
        /// </summary>
        public static SizeF PolarToSize(double radius, double angle)
        {
            return new SizeF((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
        }
    }
}
