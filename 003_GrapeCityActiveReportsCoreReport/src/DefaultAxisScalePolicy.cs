/*
 * Supplies logarithmic axis scale calculations: it builds min/max ranges, widens them to an
 * origin, computes power-of-base nice bounds and produces major tick values, while minor ticks
 * stay empty. calculateCustomMinMax goes through the virtual calculateMinMax, so an overriding
 * policy reshapes the range before a custom bound replaces either end. The tick generators take
 * the range, a stepping base and an optional spacing. queryInterface reports support for a named
 * interface by returning this instance.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DefaultAxisScalePolicy : ILogScaleCalculator, IAxisScale, IInterfaceQuery
    {
        /// <summary>
        /// Base behaviour wraps the inputs unchanged, nulls included, and subclasses override it to
        /// reshape the range.
        /// </summary>
        public virtual IScaleRange calculateMinMax(double? min, double? max)
        {
            return new AxisMinMax(min, max);
        }

        /// <summary>
        /// Calculate custom min, max value range.
        /// </summary>
        /// <param name="min">The dataset min value.</param>
        /// <param name="max">The dataset max value.</param>
        /// <param name="cMin">The custom min value.</param>
        /// <param name="cMax">The custom max value.</param>
        public IScaleRange calculateCustomMinMax(double? min, double? max, double? cMin, double? cMax)
        {
            // Virtual dispatch lets an overriding policy adjust the range first. A non-null custom
            // bound then replaces that end outright, e.g. in this class data [5,100] with cMin 2
            // gives [2,100].
            var minMax = calculateMinMax(min, max);
            if (cMin != null)
            {
                minMax.MinValue = cMin;
            }

            if (cMax != null)
            {
                minMax.MaxValue = cMax;
            }

            return minMax;
        }

        public IScaleRange adjustMinMaxByOrigin(double min, double max, double origin)
        {
            // A NaN origin leaves the range untouched; otherwise the range widens just enough to
            // include it, e.g. min 5, max 10 and origin 0 give [0,10].
            if (!double.IsNaN(origin))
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

        public double? calculateNiceMax(double verv, double baser)
        {
            // d turns natural logs into logs in the given base. A base of exactly 1 (d = 0) or NaN
            // matches neither branch below and yields null.
            var d = Math.Log(baser);

            // Example with base 10 and verv 500: log10 500 ≈ 2.699, minus 1 is 1.699, and the
            // ceiling 2 gives 10^2 = 100.
            var n = Math.Ceiling(Math.Log(verv) / d - 1);

            if (baser > 1)
            {
                return Math.Pow(baser, n);
            }

            if (baser < 1)
            {
                // For a base below 1 the exponent is floored instead and clamped at 0 when verv is
                // at most 1, then the power is rounded up to a whole number.
                var x = Math.Floor(Math.Log(verv) / d - 1);

                if (verv <= 1)
                {
                    x = x < 0 ? 0 : x;
                }

                var max = Math.Ceiling(Math.Pow(baser, x));

                return max;
            }

            return null;
        }

        public double? calculateNiceMin(double verv, double baser)
        {
            var d = Math.Log(baser);

            // Example with base 10 and verv 500: floor(2.699 + 1) = 3, giving 1000.
            var n = Math.Floor(Math.Log(verv) / d + 1);

            if (baser > 1)
            {
                return Math.Pow(baser, n);
            }

            if (baser < 1)
            {
                // For a base below 1 the absolute value of the exponent is used, so a non-negative
                // power of the base is returned.
                var x = Math.Abs(Math.Ceiling(Math.Log(verv) / d - 1));

                return Math.Pow(baser, x);
            }

            return null;
        }

        public virtual List<double> generateMajorTicks(double min, double max, double steppingValue, double axisMajorValue)
        {
            List<double> majorTicks = new List<double>();

            double d = Math.Log(steppingValue);
            // minLog and maxLog bracket the range in whole powers of steppingValue, e.g. min 1,
            // max 1000 and step 10 give exponents 0 through 3.
            int minLog = (int)Math.Floor(Math.Log(min) / d);
            int maxLog = (int)Math.Ceiling(Math.Log(max) / d);

            double axisMajor = steppingValue;
            var flag = false;
            // A positive axisMajorValue switches to pure powers of that value, and it is never
            // allowed to fall below steppingValue.
            if (axisMajorValue > 0)
            {
                flag = true;
                axisMajor = axisMajorValue;
            }

            if (axisMajor < steppingValue)
            {
                axisMajor = steppingValue;
            }

            int step = 1;

            for (int i = minLog; i <= maxLog; i = i + step)
            {
                double head;

                if (!flag)
                {
                    head = Math.Pow(steppingValue, i);
                    // Without a custom spacing axisMajor equals steppingValue, so j*axisMajor <
                    // steppingValue - 1 holds only for j = 0 and each decade adds just its power.
                    for (int j = 0; j * axisMajor < (steppingValue) - 1; j++)
                    {
                        double tick = head * (1 + (j * axisMajor));
                        if (tick >= min && tick <= max)
                        {
                            if (j == 0)
                            {
                                // Inserting at the front makes the list descending: range 1 to
                                // 1000 with step 10 yields 1000, 100, 10, 1.
                                majorTicks.Insert(0, tick);
                            }
                            else
                            {
                                majorTicks.Add(tick);
                            }
                        }
                    }
                }
                else
                {
                    // The exponent still runs over the steppingValue bracket while the base is
                    // axisMajor, so only powers of axisMajor that fall inside [min,max] are kept.
                    var itemToAdd = Math.Pow(axisMajor, i);

                    if (itemToAdd >= min && itemToAdd <= max)
                    {
                        majorTicks.Add(itemToAdd);
                    }
                }
            }

            return majorTicks;
        }

        public virtual List<double> generateMinorTicks(double min, double max, double steppingValue, double axisMinorValue)
        {
            return new List<double>();
        }

        public IScaleRange calculateValueRange(double min, double max)
        {
            return new AxisMinMax(min, max);
        }

        public virtual IInterfaceQuery queryInterface(string interfaceName)
        {
            // Returns this instance only when the name matches the decoded resource string,
            // otherwise null.
            if (interfaceName == TextResources.DecodeText("", 58596))
            {
                return this;
            }

            return null;
        }
    }
}
