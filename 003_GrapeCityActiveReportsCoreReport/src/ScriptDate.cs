/*
 * Emulates a script-style Date value. It holds one instant both as a count (time) measured from a
 * fixed tick value (epochTicks) and as a nullable DateTime, and sets the two only together through
 * SetDateTime or SetTime. Constructors build the instant from components, a DateTime or a number.
 * The getters read fields of the local form of the DateTime, while each setter adds the difference
 * from the current field, so overflowing values roll into the neighbouring fields. Getters,
 * setters, comparisons, Equals and the ToString overloads first ask IsInvalid and, when it is
 * true, return a fixed fallback instead of touching the DateTime.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #pragma warning disable 1591

    internal class ScriptDate
    {
        /// <summary>
        /// Ticks of the reference instant built in the static constructor; every time value is
        /// measured from here.
        /// </summary>
        private static readonly long epochTicks;

        /// <summary>
        /// Offset from epochTicks in the unit getTime reports. IsInvalid checks it against the
        /// range GetLongValue(3) to GetLongValue(2).
        /// </summary>
        private long time;


        /// <summary>
        /// Set to TimeZoneInfo.Local whenever a constructor receives null.
        /// </summary>
        private readonly TimeZoneInfo timeZone;

        /// <summary>
        /// Holds the same instant as time. SetDateTime and SetTime always assign both, so writing
        /// one field directly would split the pair.
        /// </summary>
        private DateTime? dateTime;


        #region JavaScript Date methods and properties

        /// <summary>
        /// DateTime.Now has Kind Local, and SetDateTime converts it to universal time before
        /// measuring it from epochTicks.
        /// </summary>
        public static double CurrentTime()
        {
            return new ScriptDate(DateTime.Now).time;
        }

        /// <summary>
        /// If either side fails IsInvalid, each ordering operator returns GetIntValue(0) != 0
        /// without looking at time. A null operand throws NullReferenceException, since IsInvalid
        /// is an instance call.
        /// </summary>
        public static bool operator <(ScriptDate date1, ScriptDate date2)
        {
            if (date1.IsInvalid() || date2.IsInvalid())
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            return date1.time < date2.time;
        }

        public static bool operator >(ScriptDate date1, ScriptDate date2)
        {
            if (date1.IsInvalid() || date2.IsInvalid())
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            return date1.time > date2.time;
        }

        public static bool operator <=(ScriptDate date1, ScriptDate date2)
        {
            if (date1.IsInvalid() || date2.IsInvalid())
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            // <= is computed as the negation of >: it checks that the 1/0 code of date1.time >
            // date2.time equals GetIntValue(0). The >= operator below mirrors this with <.
            return (date1.time > date2.time ? 1 : 0) == ChartDataLoader.GetIntValue(0);
        }

        public static bool operator >=(ScriptDate date1, ScriptDate date2)
        {
            if (date1.IsInvalid() || date2.IsInvalid())
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            return (date1.time < date2.time ? 1 : 0) == ChartDataLoader.GetIntValue(0);
        }

        /// <param name="month">Zero indexed: 0 = January</param>
        /// <param name="day">Day of the month (1 to 31).</param>
        public ScriptDate(double year, double month, double day, TimeZoneInfo timeZone = null)
            : this(year, month, day, ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), timeZone)
        {
        }

        /// <summary>
        /// The shorter overloads fill their missing trailing components with GetDoubleValue(0) and
        /// chain on to the full constructor.
        /// </summary>
        public ScriptDate(double year, double month, double day, double hours, TimeZoneInfo timeZone = null)
            : this(year, month, day, hours, ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), timeZone)
        {
        }

        public ScriptDate(double year, double month, double day, double hours, double minutes, TimeZoneInfo timeZone = null)
            : this(year, month, day, hours, minutes, ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), timeZone)
        {
        }

        public ScriptDate(double year, double month, double day, double hours, double minutes, double seconds, TimeZoneInfo timeZone = null)
            : this(year, month, day, hours, minutes, seconds, ChartDataLoader.GetDoubleValue(0), timeZone)
        {
        }

        public ScriptDate(double year, double month, double day, double hours, double minutes, double seconds, double milliseconds, TimeZoneInfo timeZone = null)
        {
            // A null zone falls back to TimeZoneInfo.Local; the DateTime and number constructors
            // repeat this step.
            TimeZoneInfo zone = timeZone;
            if (!(timeZone != null ? true : false))
            {
                zone = TimeZoneInfo.Local;
            }
            this.timeZone = zone;
            // The month is checked with the same GetDoubleValue(1) offset it gets when converted
            // below, so the check sees the value DateTime receives. If any component is NaN or
            // outside the IsValidNumber bounds, the instant comes from GetLongValue(0) instead of
            // the components.
            if (IsValidNumber(year)
                && IsValidNumber(month + ChartDataLoader.GetDoubleValue(1))
                && IsValidNumber(day)
                && IsValidNumber(hours)
                && IsValidNumber(minutes)
                && IsValidNumber(seconds)
                && IsValidNumber(milliseconds))
            {
                // Convert.ToInt32 rounds fractional components to the nearest integer, with halves
                // going to the even neighbour, so a day of 2.5 becomes 2. Components outside
                // DateTime's own ranges, such as a day of 32, make the DateTime constructor throw
                // ArgumentOutOfRangeException.
                DateTime date = CreateDateTime(Convert.ToInt32(year), Convert.ToInt32(month + ChartDataLoader.GetDoubleValue(1)), Convert.ToInt32(day), Convert.ToInt32(hours), Convert.ToInt32(minutes), Convert.ToInt32(seconds), Convert.ToInt32(milliseconds));
                SetDateTime(date);
                return;
            }
            SetTime(ChartDataLoader.GetLongValue(0));
        }

        public ScriptDate(DateTime value, TimeZoneInfo timeZone = null)
        {
            TimeZoneInfo zone = timeZone;
            if (!(timeZone != null ? true : false))
            {
                zone = TimeZoneInfo.Local;
            }
            this.timeZone = zone;

            // A value whose Kind equals GetIntValue(1), the kind the epoch and SetTime use, is
            // passed through ToLocal first; other kinds are stored as given. SetDateTime still
            // measures every value in universal time.
            this.SetDateTime((int) value.Kind == ChartDataLoader.GetIntValue(1) ? ToLocal(value) : value);
        }

        public ScriptDate(double? value, TimeZoneInfo timeZone = null)
        {
            TimeZoneInfo zone = timeZone;
            if (!(timeZone != null ? true : false))
            {
                zone = TimeZoneInfo.Local;
            }
            this.timeZone = zone;
            long milliseconds;
            // Null maps to GetIntValue(0). NaN and values above GetLongValue(0) map to
            // GetLongValue(0), the same value the component constructor uses for bad input. Values
            // below GetLongValue(1) clamp to it, and the rest are rounded by Convert.ToInt64.
            if (!value.HasValue)
            {
                milliseconds = ChartDataLoader.GetIntValue(0);
            }
            else if (value > ChartDataLoader.GetLongValue(0) || double.IsNaN(value.Value))
            {
                milliseconds = ChartDataLoader.GetLongValue(0);
            }
            else if (value < ChartDataLoader.GetLongValue(1))
            {
                milliseconds = ChartDataLoader.GetLongValue(1);
            }
            else
            {
                milliseconds = Convert.ToInt64(value);
            }
            SetTime(milliseconds);
        }

        /// <returns>A value that is equal to the calendar year expressed in the local time of the</returns>
        public double getFullYear()
        {
            // When IsInvalid is true this returns GetDoubleValue(2), as every getter does;
            // otherwise the year is read from the local form of dateTime.
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return ChartDataLoader.GetDoubleValue(2);
            }
            return ToLocal(dateTime.Value).Year;
        }

        public void setFullYear(double year)
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return;
            }
            // Working on a copy leaves dateTime unchanged until SetDateTime stores the result
            // together with its matching time.
            DateTime date = new DateTime(dateTime.Value.Ticks, dateTime.Value.Kind);
            double years = year - date.Year;
            int day = date.Day;
            if (IsValidNumber(years))
            {
                // AddYears clamps to the last day of the month, and the day check restores the
                // rollover. For example, 29 February 2024 moved one year gives 28 February 2025;
                // newDay 28 differs from day 29, so AddDays(1) lands on 1 March 2025.
                date = date.AddYears(Convert.ToInt32(years));
                int newDay = date.Day;
                if (newDay != day)
                {
                    date = date.AddDays(day - newDay);
                }
                SetDateTime(date);
                return;
            }
            // A year difference that is NaN or outside the IsValidNumber bounds sets the instant
            // from GetLongValue(0), as the component constructor does.
            SetTime(ChartDataLoader.GetLongValue(0));
        }

        /// <returns>A value that is equal to the zero-based month expressed in the local time of the Date object.</returns>
        public double getMonth()
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return ChartDataLoader.GetDoubleValue(2);
            }
            return ToLocal(dateTime.Value).Month - ChartDataLoader.GetIntValue(1);
        }

        public void setMonth(double month)
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return;
            }
            DateTime date = new DateTime(dateTime.Value.Ticks, dateTime.Value.Kind);
            // date.Month - GetIntValue(1) is the expression getMonth uses for its zero-based
            // month, so months is the shift from the current month. Convert.ToInt32 below rounds a
            // fractional shift.
            double months = month - (date.Month - ChartDataLoader.GetIntValue(1));
            int day = date.Day;
            if (IsValidNumber(months))
            {
                // From 31 January 2025, a shift of one month gives 28 February from AddMonths;
                // AddDays(3) then restores the lost days and ends on 3 March.
                date = date.AddMonths(Convert.ToInt32(months));
                int newDay = date.Day;
                if (newDay != day)
                {
                    date = date.AddDays(day - newDay);
                }
                SetDateTime(date);
                return;
            }
            SetTime(ChartDataLoader.GetLongValue(0));
        }

        /// <returns>A value that is equal to the day expressed in the local time of the Date object. 1 indexed.</returns>
        public double getDate()
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return ChartDataLoader.GetDoubleValue(2);
            }
            return ToLocal(dateTime.Value).Day;
        }

        public void setDate(double value)
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return;
            }
            DateTime date = new DateTime(dateTime.Value.Ticks, dateTime.Value.Kind);
            // Only the difference from getDate is added, so values past the month's end or below 1
            // roll over. On 10 March, setDate(0) subtracts ten days and gives the last day of
            // February. AddDays takes a double, so a fractional value also moves the time of day.
            SetDateTime(date.AddDays(value - getDate()));
        }

        /// <returns>A value that is equal to the hour expressed in the local time of the Date object.</returns>
        public double getHours()
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return ChartDataLoader.GetDoubleValue(2);
            }
            return ToLocal(dateTime.Value).Hour;
        }

        public void setHours(double value)
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return;
            }
            DateTime date = new DateTime(dateTime.Value.Ticks, dateTime.Value.Kind);
            // This uses the same difference scheme as setDate: from 22:00, setHours(26) adds four
            // hours and moves to 02:00 on the next day.
            SetDateTime(date.AddHours(value - getHours()));
        }

        /// <returns>A value that is equal to the number of minutes expressed in the local time of the Date object.</returns>
        public double getMinutes()
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return ChartDataLoader.GetDoubleValue(2);
            }
            return ToLocal(dateTime.Value).Minute;
        }

        public void setMinutes(double value)
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return;
            }
            DateTime date = new DateTime(dateTime.Value.Ticks, dateTime.Value.Kind);
            SetDateTime(date.AddMinutes(value - getMinutes()));
        }

        /// <returns>A value that is equal to the seconds expressed in the local time of the Date object.</returns>
        public double getSeconds()
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return ChartDataLoader.GetDoubleValue(2);
            }
            return ToLocal(dateTime.Value).Second;
        }

        public void setSeconds(double value)
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return;
            }
            DateTime date = new DateTime(dateTime.Value.Ticks, dateTime.Value.Kind);
            SetDateTime(date.AddSeconds(value - getSeconds()));
        }

        /// <returns>A value that is equal to the milliseconds expressed in the local time of the Date object.</returns>
        public double getMilliseconds()
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return ChartDataLoader.GetDoubleValue(2);
            }
            return ToLocal(dateTime.Value).Millisecond;
        }

        public void setMilliseconds(double value)
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return;
            }
            DateTime date = new DateTime(dateTime.Value.Ticks, dateTime.Value.Kind);
            // getMilliseconds returns only the millisecond part, so setMilliseconds(1500) from a
            // zero part adds one and a half seconds.
            SetDateTime(date.AddMilliseconds(value - getMilliseconds()));
        }

        /// <returns>A value that is equal to the day of week expressed in the local time of the Date object.
        /// 0 = Sunday.
        /// </returns>
        public double getDay()
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return ChartDataLoader.GetDoubleValue(2);
            }
            return (int) ToLocal(dateTime.Value).DayOfWeek;
        }

        /// <returns>A value that is equal to the time value of the object, in milliseconds (ms) since midnight 01 January, 1970 UTC.</returns>
        public double getTime()
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return ChartDataLoader.GetDoubleValue(2);
            }
            return time;
        }

        /// <returns>A value that is equal to the time value of the object, in milliseconds (ms) since midnight 01 January, 1970 UTC.</returns>
        public double valueOf()
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return ChartDataLoader.GetDoubleValue(2);
            }
            return time;
        }

        public override bool Equals(object obj)
        {
            // A null argument, an invalid receiver or an argument that is not a ScriptDate gives
            // GetIntValue(0) != 0. Two dates otherwise match only by time, so values built from
            // different zones or kinds are equal when they mark the same instant.
            if (obj == null || IsInvalid())
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            ScriptDate other = obj as ScriptDate;
            if (other != null)
            {
                return time == other.time;
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        #endregion

        #region JavaScript methods, not included by MDN

        /// <returns>A string representation of the Date object.</returns>
        public override string ToString()
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return TextResources.DecodeText("", 62897);
            }
            // The toString extension calls DateTime.ToString(), which uses the current culture's
            // default format.
            return dateTime.Value.ToLocalTime().toString();
        }

        /// <returns>A string representation of the Date object.</returns>
        public string ToString(string format)
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                return TextResources.DecodeText("", 62276);
            }
            // The two format strings compared here are applied to universal time; every other
            // format is applied to the local form from ToLocal.
            if (format == TextResources.DecodeText("", 62060) || format == TextResources.DecodeText("", 58734))
            {
                DateTime universal = dateTime.Value;
                universal = universal.ToUniversalTime();
                return universal.ToString(format);
            }
            DateTime local = ToLocal(dateTime.Value);
            return local.ToString(format);
        }

        #endregion

        public DateTime? getLocalDateTime()
        {
            if ((IsInvalid() ? 0 : 1) == 0)
            {
                // Returns null for an invalid date; otherwise it returns dateTime in whatever Kind
                // SetDateTime or SetTime left it.
                return default(DateTime?);
            }
            return this.dateTime;
        }

        private bool IsValidNumber(double value)
        {
            // NaN, values above GetDoubleValue(3) and values below GetDoubleValue(4) all give
            // GetIntValue(0) != 0; every other value gives GetIntValue(1) != 0. The component
            // constructor, setFullYear and setMonth rely on this as their guard.
            if (double.IsNaN(value))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            if (value > ChartDataLoader.GetDoubleValue(3))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            if (value < ChartDataLoader.GetDoubleValue(4))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }
            return ChartDataLoader.GetIntValue(1) != 0;
        }

        private bool IsInvalid()
        {
            // Only a time within the range GetLongValue(3) to GetLongValue(2) makes the result
            // depend on whether dateTime holds a value. Any time outside that range gives
            // GetIntValue(1) != 0 at once.
            if (time <= ChartDataLoader.GetLongValue(2))
            {
                if (time >= ChartDataLoader.GetLongValue(3))
                {
                    return (dateTime.HasValue ? 1 : 0) == ChartDataLoader.GetIntValue(0);
                }
            }
            return ChartDataLoader.GetIntValue(1) != 0;
        }

        private void SetDateTime(DateTime value)
        {
            this.dateTime = new DateTime?(value);
            // ToUniversalTime makes the count independent of the value's Kind. The tick difference
            // is divided by GetIntValue(2), and integer division truncates toward zero, so
            // leftover ticks are dropped and instants before the epoch round toward it.
            this.time = (value.ToUniversalTime().Ticks - epochTicks) / ChartDataLoader.GetIntValue(2);
        }

        private void SetTime(long value)
        {
            this.time = value;
            // Inverse of SetDateTime: time is scaled back by the same GetIntValue(2) and offset by
            // epochTicks. The result is built with the epoch's kind and stored as local time.
            this.dateTime =
                new DateTime?(new DateTime(time * ChartDataLoader.GetIntValue(2) + epochTicks,
                    (System.DateTimeKind) ChartDataLoader.GetIntValue(1)).ToLocalTime());
        }

        private DateTime CreateDateTime(int year, int month, int day, int hour, int minute, int second, int millisecond)
        {
            // The kind from GetIntValue(3) decides how SetDateTime's ToUniversalTime interprets
            // these components.
            return new DateTime(year, month, day, hour, minute, second, millisecond, (System.DateTimeKind) ChartDataLoader.GetIntValue(3));
        }

        private DateTime ToLocal(DateTime value)
        {
            // Converts through the machine's local zone with ToLocalTime; a value whose Kind is
            // already Local comes back unchanged.
            return value.ToLocalTime();
        }

        static ScriptDate()
        {
            // Runs once before first use, so epochTicks is the same for every instance; the
            // epoch's kind here is the same GetIntValue(1) kind that SetTime uses.
            DateTime epoch = new DateTime(ChartDataLoader.GetIntValue(4), ChartDataLoader.GetIntValue(1), ChartDataLoader.GetIntValue(1), ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(0), ChartDataLoader.GetIntValue(0), (System.DateTimeKind) ChartDataLoader.GetIntValue(1));
            epochTicks = epoch.Ticks;
        }
    }

    #pragma warning restore 1591
}
