/*
 * Builds value ranges and date-based tick positions for a chart axis. The range methods wrap
 * numeric bounds in AxisMinMax. When a bound is null they substitute a ChartDataLoader constant,
 * and they can also overwrite bounds with custom values or widen them to include an origin.
 * calculateTicks turns the projected major unit into a ChartTimeSpan and rounds it to a whole step
 * in the chosen DateMode. It then passes the matching stepper's method to TickIterator.FillTicks,
 * which walks a ScriptDate from min to max and collects each position's numeric value. A null
 * result tells the caller that the tick count went past the optional limit.
 */
using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.Internal.Resolvers;
using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.Resolvers;
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DateAxisScale : IDateScaleCalculator, IAxisScale, IInterfaceQuery
    {
        /// <summary>
        /// A null bound is replaced by the ChartDataLoader.GetDoubleValue(0) constant rather than
        /// kept null, so the returned range always holds numbers; min and max are not checked
        /// against each other.
        /// </summary>
        public IScaleRange calculateMinMax(double? min, double? max)
        {
            double a = min == null ? ChartDataLoader.GetDoubleValue(0) : min.Value;
            double b = max == null ? ChartDataLoader.GetDoubleValue(0) : max.Value;
            return new AxisMinMax(a, b);
        }

        /// <summary>
        /// Starts from calculateMinMax and then overwrites only the bounds the caller supplied:
        /// with customMin set and customMax null, the minimum comes from customMin and the maximum
        /// from max or its fallback.
        /// </summary>
        public IScaleRange calculateCustomMinMax(double? min, double? max, double? customMin, double? customMax)
        {
            IScaleRange range = calculateMinMax(min, max);
            if (customMin.HasValue)
                range.MinValue = customMin;
            if (customMax.HasValue)
                range.MaxValue = customMax;
            return range;
        }

        /// <summary>
        /// Widens the range so it contains origin: an origin below min becomes the new minimum, one
        /// above max the new maximum. A NaN origin, or one already inside the range, leaves both
        /// bounds as they are.
        /// </summary>
        public IScaleRange adjustMinMaxByOrigin(double min, double max, double origin)
        {
            if (!DoubleHelper.isNaN(origin))
            {
                if (origin < min)
                {
                    min = origin;
                }
                else if (origin > max)
                {
                    max = origin;
                }
            }
            return new AxisMinMax(min, max);
        }

        /// <summary>
        /// All four coarse unit counts are computed up front, but only the one for the selected
        /// mode is used. A null dateMode, or a mode with no case below, adds no ticks and returns
        /// an empty list.
        /// </summary>
        public List<double> calculateTicks(double min, double max, double projectedMajorUnit, DateMode? dateMode, double? maxTickCount = null)
        {
            // The iterator's fields must be set before fill is invoked, because FillTicks reads
            // Start, End, Values and MaxCount only when it runs.
            TickIterator iterator = new TickIterator();
            iterator.MaxCount = maxTickCount;
            iterator.End = new ScriptDate(max, null);
            iterator.Start = new ScriptDate(min, null);
            iterator.Values = new List<double>();
            // The span length is projectedMajorUnit scaled by two ChartDataLoader constants; each
            // unit count below divides TotalDays, TotalSeconds or Ticks by a further constant and
            // rounds the result.
            ChartTimeSpan span = new ChartTimeSpan(ChartDataLoader.GetDoubleValue(70) * projectedMajorUnit * ChartDataLoader.GetDoubleValue(83));
            double years = MathHelper.round(new double?(span.TotalDays / ChartDataLoader.GetDoubleValue(84)));
            double months = MathHelper.round(new double?(span.TotalDays / ChartDataLoader.GetDoubleValue(85)));
            double weeks = MathHelper.round(new double?(span.TotalDays / ChartDataLoader.GetDoubleValue(79)));
            double days = MathHelper.round(new double?(span.TotalDays));
            // fill runs FillTicks on this iterator; each case supplies the ScaleCallback that
            // moves the date forward by one step of its unit.
            ScaleCallbackHandler fill = new ScaleCallbackHandler(iterator.FillTicks);
            if (dateMode.HasValue)
            {
                switch (dateMode.GetValueOrDefault())
                {
                    case DateMode.Year:
                        {
                            YearStepper stepper = new YearStepper();
                            // A rounded step at or below the GetDoubleValue(0) constant is
                            // replaced by the GetDoubleValue(1) constant, and every case repeats
                            // this guard. A step of zero would leave the date unchanged, and
                            // FillTicks would keep pushing the same value until MaxCount, if set,
                            // ended the loop.
                            stepper.Step = years <= ChartDataLoader.GetDoubleValue(0) ? ChartDataLoader.GetDoubleValue(1) : years;
                            fill.Invoke(new ScaleCallback(stepper.AddYears));
                            break;
                        }

                    case DateMode.Month:
                        {
                            MonthStepper stepper = new MonthStepper();
                            stepper.Step = months <= ChartDataLoader.GetDoubleValue(0) ? ChartDataLoader.GetDoubleValue(1) : months;
                            fill.Invoke(new ScaleCallback(stepper.AddMonths));
                            break;
                        }

                    case DateMode.Week:
                        {
                            WeekStepper stepper = new WeekStepper();
                            stepper.Step = weeks <= ChartDataLoader.GetDoubleValue(0) ? ChartDataLoader.GetDoubleValue(1) : weeks;
                            fill.Invoke(new ScaleCallback(stepper.AddWeeks));
                            break;
                        }

                    case DateMode.Day:
                        {
                            DayStepper stepper = new DayStepper();
                            stepper.Step = days <= ChartDataLoader.GetDoubleValue(0) ? ChartDataLoader.GetDoubleValue(1) : days;
                            fill.Invoke(new ScaleCallback(stepper.AddDays));
                            break;
                        }

                    case DateMode.Hour:
                        {
                            HourStepper stepper = new HourStepper();
                            // Hours and minutes are derived from TotalSeconds inside their own
                            // cases, so they are computed only when those modes are chosen.
                            double hours = MathHelper.round(new double?(span.TotalSeconds / ChartDataLoader.GetDoubleValue(86)));
                            stepper.Step = hours <= ChartDataLoader.GetDoubleValue(0) ? ChartDataLoader.GetDoubleValue(1) : hours;
                            fill.Invoke(new ScaleCallback(stepper.AddHours));
                            break;
                        }

                    case DateMode.Minute:
                        {
                            MinuteStepper stepper = new MinuteStepper();
                            double minutes = MathHelper.round(new double?(span.TotalSeconds / ChartDataLoader.GetDoubleValue(51)));
                            stepper.Step = minutes <= ChartDataLoader.GetDoubleValue(0) ? ChartDataLoader.GetDoubleValue(1) : minutes;
                            fill.Invoke(new ScaleCallback(stepper.AddMinutes));
                            break;
                        }

                    case DateMode.Second:
                        {
                            SecondStepper stepper = new SecondStepper();
                            double seconds = MathHelper.round(new double?(span.TotalSeconds));
                            stepper.Step = seconds <= ChartDataLoader.GetDoubleValue(0) ? ChartDataLoader.GetDoubleValue(1) : seconds;
                            fill.Invoke(new ScaleCallback(stepper.AddSeconds));
                            break;
                        }

                    case DateMode.MilliSecond:
                        {
                            MillisecondStepper stepper = new MillisecondStepper();
                            // Milliseconds come from the raw Ticks count divided by the
                            // GetDoubleValue(25) constant.
                            double milliseconds = MathHelper.round(new double?(span.Ticks / ChartDataLoader.GetDoubleValue(25)));
                            stepper.Step = milliseconds <= ChartDataLoader.GetDoubleValue(0) ? ChartDataLoader.GetDoubleValue(1) : milliseconds;
                            fill.Invoke(new ScaleCallback(stepper.AddMilliseconds));
                            break;
                        }
                }
            }
            // FillTicks pushes one value past the limit before it stops, so a count above MaxCount
            // means the limit was hit. For example, with MaxCount 5 and a long range, the sixth
            // value is pushed, 6 > 5 ends the loop, and this method returns null rather than a
            // shortened list.
            if (iterator.MaxCount.HasValue && iterator.Values.Count > iterator.MaxCount.Value)
            {
                return null;
            }
            return iterator.Values;
        }

        public IScaleRange calculateValueRange(double min, double max)
        {
            return new AxisMinMax(min, max);
        }

        /// <summary>
        /// Returns this only when iid equals the text TextResources decodes for key 58194, and null
        /// otherwise; TimeAxisScale falls back to this check for identifiers it does not answer
        /// itself.
        /// </summary>
        public virtual IInterfaceQuery queryInterface(string iid)
        {
            if (iid == TextResources.DecodeText("", 58194))
            {
                return this;
            }
            else
            {
                return null;
            }
        }

        public DateAxisScale()
        {
        }

        /// <summary>
        /// Holds the state FillTicks needs; calculateTicks fills the fields before binding
        /// FillTicks to a delegate.
        /// </summary>
        private sealed class TickIterator
        {
            public ScriptDate Start;
            public List<double> Values;
            public double? MaxCount;
            public ScriptDate End;

            public TickIterator()
            {
            }

            /// <summary>
            /// Pushes the current date's value and then calls step, which must move current forward
            /// in place, because the loop only ends when current passes End or the limit is
            /// exceeded. Start is always included, End is included when a step lands on it exactly,
            /// and a Start later than End adds nothing.
            /// </summary>
            internal void FillTicks(ScaleCallback step)
            {
                ScriptDate current = Start;
                while (current <= End)
                {
                    double value = current.valueOf();
                    List<double> target = Values;
                    // The value is placed in an array because ArrayExtensions.Push appends an
                    // array of items to target.
                    double[] items = new double[ChartDataLoader.GetIntValue(1)];
                    items[ChartDataLoader.GetIntValue(0)] = value;
                    ArrayExtensions.Push<double>(target, items);
                    // The limit is checked after the push, so Values can reach MaxCount + 1;
                    // calculateTicks relies on this to detect the overflow.
                    if (MaxCount.HasValue && Values.Count > MaxCount.Value)
                    {
                        break;
                    }
                    step.Invoke(current);
                }
            }
        }

        private sealed class YearStepper
        {
            public double Step;

            public YearStepper()
            {
            }

            /// <summary>
            /// Shifts the year by Step in place; month, day and time are set through ScriptDate's
            /// setFullYear.
            /// </summary>
            internal void AddYears(ScriptDate date)
            {
                date.setFullYear(date.getFullYear() + Step);
            }
        }

        private sealed class MonthStepper
        {
            public double Step;

            public MonthStepper()
            {
            }

            /// <summary>
            /// Moves a copy first to see whether a plain setMonth lands on the expected month,
            /// wrapped modulo the GetDoubleValue(87) constant. If it does, and date is not on the
            /// last day of its month, the plain move is applied to date.
            /// </summary>
            internal void AddMonths(ScriptDate date)
            {
                ScriptDate probe = new ScriptDate(date.valueOf(), null);
                probe.setMonth(date.getMonth() + Step);
                if (probe.getMonth() == (date.getMonth() + Step) % ChartDataLoader.GetDoubleValue(87) && !DateArithmetic._isMonthLastDay(date))
                {
                    date.setMonth(date.getMonth() + Step);
                    return;
                }
                // Otherwise the day is set with the GetDoubleValue(1) constant, the month is moved
                // Step plus that constant ahead, and the day is then set with the
                // GetDoubleValue(0) constant. This separate path handles a day that overflows the
                // target month or sits on a month's last day.
                date.setDate(ChartDataLoader.GetDoubleValue(1));
                date.setMonth(date.getMonth() + Step + ChartDataLoader.GetDoubleValue(1));
                date.setDate(ChartDataLoader.GetDoubleValue(0));
            }
        }

        private sealed class WeekStepper
        {
            public double Step;

            public WeekStepper()
            {
            }

            internal void AddWeeks(ScriptDate date)
            {
                // Step is scaled by the GetDoubleValue(79) constant, the same one calculateTicks
                // divides TotalDays by to get the week count.
                date.setDate(date.getDate() + Step * ChartDataLoader.GetDoubleValue(79));
            }
        }

        private sealed class DayStepper
        {
            public double Step;

            public DayStepper()
            {
            }

            internal void AddDays(ScriptDate date)
            {
                // Adds Step to the day of the month through setDate.
                date.setDate(date.getDate() + Step);
            }
        }

        private sealed class HourStepper
        {
            public double Step;

            public HourStepper()
            {
            }

            internal void AddHours(ScriptDate date)
            {
                // Adds Step to the hour field in place.
                date.setHours(date.getHours() + Step);
            }
        }

        private sealed class MinuteStepper
        {
            public double Step;

            public MinuteStepper()
            {
            }

            internal void AddMinutes(ScriptDate date)
            {
                // Adds Step to the minute field in place.
                date.setMinutes(date.getMinutes() + Step);
            }
        }

        private sealed class SecondStepper
        {
            public double Step;

            public SecondStepper()
            {
            }

            internal void AddSeconds(ScriptDate date)
            {
                // Adds Step to the second field in place.
                date.setSeconds(date.getSeconds() + Step);
            }
        }

        private sealed class MillisecondStepper
        {
            public double Step;

            public MillisecondStepper()
            {
            }

            internal void AddMilliseconds(ScriptDate date)
            {
                // Adds Step to the millisecond field in place.
                date.setMilliseconds(date.getMilliseconds() + Step);
            }
        }
    }
}
