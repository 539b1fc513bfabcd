/*
 * Works out the value range of one dimension as an AxisMinMax. Without an encoding definition both
 * ends are null. Ordinal dimensions span index positions from 1 to the number of values. Other
 * scale types take the min and max of the non-null values, and logarithmic scales ignore values at
 * or below zero.
 */
using ScaleType = GrapeCity.DataVisualization.Options.ValueScaleType;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class DomainCalculator
    {
        /// <summary>
        /// First ordinal position; an ordinal dimension with 4 values gets the domain 1 to 4.
        /// </summary>
        public const int __ORDINALDIMENSION_INDEXBASE__ = 1;

        public static IScaleRange _calculateDomain(IDimension dimension)
        {
            double? min, max;
            min = null;
            max = null;

            if (dimension._getDefinition()._getEncodingDefinition() == null)
            {
                return new AxisMinMax(min, max);
            }

            if (dimension._getDefinition()._getDefaultScaleType() != ScaleType.Ordinal)
            {
                var values = new List<double>();

                foreach (var dimensionValue in dimension._dimensionValues())
                {
                    if (dimensionValue._value() != null)
                    {
                        ArrayExtensions.Push(values, new[] { dimensionValue._value().Value });
                    }
                }

                double? minValue = null;
                double? maxValue = null;

                // With no non-null values both ends stay null.
                if (values.Count > 0)
                {
                    if (dimension._getDefinition()._getDefaultScaleType() == ScaleType.Logarithmic)
                    {
                        // Zero and negative values cannot sit on a log scale, so they are left
                        // out; for 0, 2 and 8 the domain is 2 to 8.
                        minValue = MathHelpers._findMinValue(ArrayExtensions.filter(values, value => value > 0));
                        maxValue = MathHelpers._findMaxValue(ArrayExtensions.filter(values, value => value > 0));
                    }
                    else
                    {
                        minValue = MathHelpers._findMinValue(values);
                        maxValue = MathHelpers._findMaxValue(values);
                    }
                }

                // min and max start null, so these checks always take the computed values.
                if (min == null || (minValue != null && minValue < min))
                {
                    min = minValue;
                }

                if (max == null || (maxValue != null && maxValue > max))
                {
                    max = maxValue;
                }
            }
            else
            {
                double first = __ORDINALDIMENSION_INDEXBASE__;
                double last = dimension._dimensionValues().Count;

                if (min == null || first < min)
                {
                    min = first;
                }

                if (max == null || last > max)
                {
                    max = last;
                }
            }

            return new AxisMinMax(min, max);
        }
    }
}
