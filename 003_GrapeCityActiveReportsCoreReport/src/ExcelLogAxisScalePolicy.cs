/*
 * Excel-style logarithmic scale policy: it reshapes data ranges so they reach 1, steps major ticks
 * by repeated multiplication from the minimum, and fills minor ticks with whole multiples inside
 * each band. buildAxisScalePolicy hands out the instance only for logarithmic scales, and the
 * static field holds a shared instance. The inherited calculateCustomMinMax calls the override
 * here, so custom bounds are applied after the range is anchored to 1.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ExcelLogAxisScalePolicy : DefaultAxisScalePolicy, IAxisScalePolicyProvider, IInterfaceQuery
    {
        /// <summary>
        /// Returns a custom computed min, max value range for the policy.
        /// </summary>
        public override IScaleRange calculateMinMax(double? min, double? max)
        {
            // With no data at all the range starts as [1,1]. A null on only one side skips this
            // step and also fails the equality test below.
            if (!min.HasValue && !max.HasValue)
            {
                min = 1;
                max = 1;
            }

            if (min == max)
            {
                // for consistent
                min = Math.Min(1, min.Value);
                // A single value is widened to reach 1, e.g. 5 and 5 become [1,5], and 0.2 and 0.2
                // become [0.2,1].
                max = Math.Max(1, max.Value);
            }

            // A minimum above 1 is pulled down to 1 and the maximum is left as it is, e.g. [5,100]
            // becomes [1,100].
            if (min != null && min.Value > 1)
            {
                min = 1;
                return new AxisMinMax(min, max);
            }

            // Otherwise the maximum is raised to at least 1, e.g. [0.01,0.5] becomes [0.01,1], and
            // a null maximum also becomes 1.
            if (max == null || max.Value < 1)
            {
                max = 1;
            }

            return new AxisMinMax(min, max);
        }

        /// <summary>
        /// Generate all major ticks from a specific value scale.
        ///
        /// The major tick values are number of power of the stepping value.
        ///
        /// </summary>
        public override List<double> generateMajorTicks(double min, double max, double steppingValue,
            double axisMajorValue)
        {
            List<double> majorTicks = new List<double>();
            double division = steppingValue;
            // A custom spacing replaces the base only if it is positive, not NaN, not 1 and at
            // least steppingValue.
            if (!double.IsNaN(axisMajorValue) && axisMajorValue > 0)
            {
                if (axisMajorValue >= steppingValue && axisMajorValue != 1)
                {
                    division = axisMajorValue;
                }
            }

            // A division of exactly 1 matches neither branch and returns an empty list.
            if (division > 1)
            {
                // Ticks start at min itself, not at a rounded power: min 1, max 1000 and division
                // 10 give 1, 10, 100, 1000.
                for (double tick = min; tick <= max; tick *= division)
                {
                    majorTicks.Add(tick);
                }
            }
            else if (division < 1)
            {
                // Dividing by a fraction grows the tick, e.g. division 0.1 from 1 to 100 gives 1,
                // 10, 100, which is then reversed to 100, 10, 1.
                for (double tick = min; tick <= max; tick /= division)
                {
                    majorTicks.Add(tick);
                }

                majorTicks.Reverse();
            }

            return majorTicks;
        }

        /// <summary>
        /// Generate all minor ticks from a specific value scale.
        /// </summary>
        public override List<double> generateMinorTicks(double min, double max, double steppingValue,
            double axisMinorValue)
        {
            var minorTicks = new List<double>();

            var divide = steppingValue;
            // The same spacing rule as for major ticks applies: the value must be positive, not
            // NaN, not 1 and at least steppingValue.
            if (!double.IsNaN(axisMinorValue) && axisMinorValue > 0 && axisMinorValue != 1 &&
                axisMinorValue >= steppingValue)
            {
                divide = axisMinorValue;
            }

            // Minor ticks are produced only when steppingValue exceeds 1; otherwise the list is
            // empty.
            if (steppingValue > 1)
            {
                // A spacing larger than steppingValue cubed is shrunk by whole factors of
                // steppingValue, e.g. step 10 and spacing 100000 end at 1000.
                while (divide > Math.Pow(steppingValue, 3))
                {
                    divide /= steppingValue;
                }

                // head is the start of each band. Trace min 1, max 100, step 10, spacing 10: head
                // 1 gives 1 to 9, head 10 gives 10 to 90, head 100 gives only 100, and head 1000
                // ends the loop.
                var head = (min / steppingValue) * divide;
                while (head <= max)
                {
                    for (var i = 1; i < steppingValue; i++)
                    {
                        var value = i * head;
                        // Multiples outside [min,max] are dropped, so the list stays within the
                        // range even where a band crosses either end.
                        if (value >= min && value <= max)
                        {
                            minorTicks.Add(i * head);
                        }
                    }

                    head = head * divide;
                }
            }

            return minorTicks;
        }

        /// <summary>
        /// Returns this policy for a logarithmic value scale, otherwise null.
        /// </summary>
        /// <param name="axis">The axis model.</param>
        /// <param name="axisType">The value scale type.</param>
        public IAxisScale buildAxisScalePolicy(IAxisOptionModel axis, ValueScaleType axisType)
        {
            // Any other scale type yields null.
            if (axisType == ValueScaleType.Logarithmic)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Query Axis Interface Support.
        /// </summary>
        /// <param name="interfaceName">Interface Name.</param>
        public override IInterfaceQuery queryInterface(string interfaceName)
        {
            // A name matching this class's decoded resource string returns this instance; any
            // other name falls back to the base check.
            if (interfaceName == TextResources.DecodeText("", 60961))
            {
                return this;
            }

            return base.queryInterface(interfaceName);
        }

        /// <summary>
        /// The policy singleton.
        /// </summary>
        public static readonly ExcelLogAxisScalePolicy _excelLogAxisScalePolicy = new ExcelLogAxisScalePolicy();
    }
}
