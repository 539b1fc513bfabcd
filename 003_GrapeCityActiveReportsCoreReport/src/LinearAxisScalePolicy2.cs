using System;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LinearAxisScalePolicy2 : ValueAxisScale, IAxisScalePolicyProvider, IInterfaceQuery
    {
        /// <summary>
        /// Returns a custom computed min, max value range for the policy.
        /// </summary>
        public override IScaleRange calculateMinMax(double? min, double? max)
        {
            if (!min.HasValue && !max.HasValue)
            {
                min = 0;
                max = 0;
            }

            if (min == max)
            {
                // for consistent
                min = Math.Min(0, min.Value);
                max = Math.Max(0, max.Value);
            }

            var margin = ((max ?? 0) - (min ?? 0)) / 53;

            double? zero1;

            if (min != null)
            {
                zero1 = min;
                if (zero1 > 0)
                {
                    min = (zero1 - margin);
                    if (min < 0)
                    {
                        min = 0;
                    }

                    return new AxisMinMax(min, max);
                }
            }

            if (max != null)
            {
                zero1 = max;
                if (zero1 < 0)
                {
                    max = zero1 + margin;
                    if (max > 0)
                    {
                        max = 0;
                    }
                }
            }

            return new AxisMinMax(min, max);
        }

        /// <summary>
        /// Returns this policy for a linear value scale on the Y axis, otherwise null.
        /// </summary>
        /// <param name="axis">The axis model.</param>
        /// <param name="axisType">The value scale type.</param>
        public IAxisScale buildAxisScalePolicy(IAxisOptionModel axis, ValueScaleType axisType)
        {
            if (axisType == ValueScaleType.Linear)
            {
                if (axis.axisType == AxisType.Y)
                {
                    return this;
                }
            }

            return null;
        }

        /// <summary>
        /// Query Axis Interface Support.
        /// </summary>
        /// <param name="interfaceName">Interface Name.</param>
        public override IInterfaceQuery queryInterface(string interfaceName)
        {
            if (interfaceName == TextResources.DecodeText("", 58177))
            {
                return this;
            }

            return base.queryInterface(interfaceName);
        }

        /// <summary>
        /// The policy singleton.
        /// </summary>
        public static readonly LinearAxisScalePolicy2 _yLinearAxisScalePolicy = new LinearAxisScalePolicy2();
    }
}
