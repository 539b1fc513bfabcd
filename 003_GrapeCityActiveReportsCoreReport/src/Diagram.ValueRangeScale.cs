/*
 * Maps values between their data range and a normalized range derived from a list of samples.
 * FromSamples gathers the minimum, maximum and mean. Evaluate normalizes a single value, or
 * denormalizes it when the invert flag is set, and Invert returns a copy with a recomputed flag.
 * All setters are private, so only the constructor assigns state.
 */
using System;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class ValueRangeScale : ITrendlineFormula
    {
        private double maxValue;
        private double minValue;
        private double meanValue;
        private bool invert;

        public double MaxValue
        {
            get
            {
                return maxValue;
            }

            private set
            {
                maxValue = value;
            }
        }

        public double MinValue
        {
            get
            {
                return minValue;
            }

            private set
            {
                minValue = value;
            }
        }

        public double MeanValue
        {
            get
            {
                return meanValue;
            }

            private set
            {
                meanValue = value;
            }
        }

        public bool isInvert
        {
            get
            {
                return invert;
            }

            private set
            {
                invert = value;
            }
        }

        public string GetKind()
        {
            return TextResources.DecodeText("", 62166);
        }
        /// <summary>
        /// Protected, so callers obtain instances through FromSamples, Invert or a subclass.
        /// </summary>
        protected ValueRangeScale(double min, double max, double mean, bool inverted)
        {
            MaxValue = max;
            {
                MinValue = min;
                MeanValue = mean;
                isInvert = inverted;
            }
        }
        public static ValueRangeScale FromSamples(List<double?> samples)
        {
            // Null or empty input gives null rather than a scale.
            if ((samples != null ? 0 : 1) != 0 || (samples.Count == 0 ? 0 : 1) == 0)
            {
                return null;
            }
            // A null first sample seeds min with a loaded constant. Null samples add a loaded
            // constant to the sum but still count in the mean's divisor, samples.Count.
            double min = (ArrayExtensions.Get(samples, 0) != null ? ((double)(ArrayExtensions.Get(samples, 0))) : ChartDataLoader.GetDoubleValue(0));
            double max = min;
            double sum = ChartDataLoader.GetDoubleValue(0);
            foreach (double? sample in samples)
            {
                sum += ((sample != null ? 0 : 1) != 0 ? ChartDataLoader.GetDoubleValue(0) : ((double)(sample)));
                max = MathHelper.max(new double?[] { sample, new double?(max) });
                min = MathHelper.min(new double?[] { sample, new double?(min) });
            }
            // When the extremes coincide, the range is reset to two loaded bounds instead of the
            // collapsed one that Normalize would divide by.
            if ((max == min ? 0 : 1) == 0)
            {
                {
                    max = ChartDataLoader.GetDoubleValue(1);
                    min = ChartDataLoader.GetDoubleValue(0);
                }
            }
            return new ValueRangeScale(min, max, sum / samples.Count, (ChartDataLoader.GetIntValue(0) != 0 ? true : false));
        }
        public double? Evaluate(double? value)
        {
            // Null and NaN inputs return null; otherwise the flag picks the mapping. For example,
            // with min 10 and max 30, Normalize turns 20 into 0.5 and Denormalize turns 0.5 back
            // into 20.
            return ((value != null ? 0 : 1) != 0 || (DoubleHelper.isNaN(value) ? 0 : 1) == 0 ? ((double?)null) : new double?((isInvert ? Denormalize(((double)(value))) : Normalize(((double)(value))))));
        }
        public ValueRangeScale Invert()
        {
            // The new flag compares the current flag, as 1 or 0, with a loaded constant; min, max
            // and mean are copied unchanged.
            return new ValueRangeScale(MinValue, MaxValue, MeanValue, (isInvert ? 1 : 0) == ChartDataLoader.GetIntValue(0));
        }
        private double Normalize(double value)
        {
            return (((value - MinValue)) / ((MaxValue - MinValue)));
        }
        private double Denormalize(double value)
        {
            return ((value * ((MaxValue - MinValue))) + MinValue);
        }
        public MathExpression expression()
        {
            return null;
        }
    }
}
