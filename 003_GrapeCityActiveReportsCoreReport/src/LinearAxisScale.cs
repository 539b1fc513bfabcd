/*
 * Computes ranges, tick positions and label values for a numeric axis. Each public generate method
 * first picks a step with GetMajorStep or GetMinorStep, which cap how many steps fit in the range.
 * It then passes that step to a Build method that walks from start to end by repeated addition.
 * Major ticks and labels are rounded through ValueFormatter2.toFixed and parseFloat, with digits
 * derived from the step, while minor ticks keep their raw accumulated values.
 */
using GrapeCity.ActiveReports.Aggregates;
using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.Internal.Resolvers;
using GrapeCity.ActiveReports.Core.Data.ExpressionInfo.Resolvers;
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LinearAxisScale : ILabelScaleCalculator, IAxisScale, IInterfaceQuery
    {
        /// <summary>
        /// If majorUnit exceeds the GetDoubleValue(0) constant and the range holds more such units
        /// than the GetDoubleValue(81) constant, the step becomes range divided by that constant,
        /// rounded up. This caps the number of major steps; in every other case majorUnit is
        /// returned unchanged.
        /// </summary>
        private double GetMajorStep(double min, double max, double majorUnit)
        {
            double range = max - min;
            if (majorUnit > ChartDataLoader.GetDoubleValue(0) && range / majorUnit > ChartDataLoader.GetDoubleValue(81))
            {
                return MathHelper.ceil(new double?(range / ChartDataLoader.GetDoubleValue(81)));
            }
            return majorUnit;
        }

        /// <summary>
        /// When the range holds more minor units than the GetDoubleValue(82) limit, the minor step
        /// is taken from the major step and multiplied by the GetDoubleValue(29) constant. That
        /// major step is either capped as in GetMajorStep or is majorUnit itself. Otherwise
        /// minorUnit is returned as given.
        /// </summary>
        private double GetMinorStep(double min, double max, double majorUnit, double minorUnit)
        {
            double range = max - min;
            if (minorUnit > ChartDataLoader.GetDoubleValue(0) && range / minorUnit > ChartDataLoader.GetDoubleValue(82))
            {
                if (majorUnit > ChartDataLoader.GetDoubleValue(0) && range / majorUnit > ChartDataLoader.GetDoubleValue(81))
                {
                    return MathHelper.ceil(new double?(range / ChartDataLoader.GetDoubleValue(81))) * ChartDataLoader.GetDoubleValue(29);
                }
                return majorUnit * ChartDataLoader.GetDoubleValue(29);
            }
            return minorUnit;
        }

        private List<double> BuildLabels(double start, double end, double step)
        {
            // Labels get a floor on the step that major ticks do not get.
            if (step < ChartDataLoader.GetDoubleValue(1))
            {
                step = ChartDataLoader.GetDoubleValue(1);
            }
            List<double> labels = new List<double>();
            // Counting starts at the rounded start and stops at the floored end. For example,
            // start 0.4 and end 9.7 with a step of 2 give labels 0, 2, 4, 6 and 8.
            for (double value = MathHelper.round(new double?(start)); value <= MathHelper.floor(new double?(end)); value += step)
            {
                List<double> target = labels;
                double[] items = new double[ChartDataLoader.GetIntValue(1)];
                // The digit count passed to toFixed is the GetDoubleValue(1) constant divided by
                // step. A round trip through toFixed and parseFloat trims floating-point noise
                // from the accumulated value.
                items[ChartDataLoader.GetIntValue(0)] = DoubleHelper.parseFloat(ValueFormatter2.toFixed(value, new double?(ChartDataLoader.GetDoubleValue(1) / step)));
                ArrayExtensions.Push<double>(target, items);
            }
            return labels;
        }

        private List<double> BuildMajorTicks(double start, double end, double step)
        {
            List<double> ticks = new List<double>();
            // Unlike labels, ticks begin exactly at start and end at or before end, with no
            // rounding of the bounds and no floor on the step.
            for (double value = start; value <= end; value += step)
            {
                List<double> target = ticks;
                double[] items = new double[ChartDataLoader.GetIntValue(1)];
                items[ChartDataLoader.GetIntValue(0)] = DoubleHelper.parseFloat(ValueFormatter2.toFixed(value, new double?(ChartDataLoader.GetDoubleValue(1) / step)));
                ArrayExtensions.Push<double>(target, items);
            }
            return ticks;
        }

        private List<double> BuildMinorTicks(double start, double end, double step)
        {
            List<double> ticks = new List<double>();
            for (double value = start; value <= end; value += step)
            {
                List<double> target = ticks;
                double[] items = new double[ChartDataLoader.GetIntValue(1)];
                // Minor tick values are stored as accumulated, so repeated addition of a
                // fractional step can carry small floating-point drift.
                items[ChartDataLoader.GetIntValue(0)] = value;
                ArrayExtensions.Push<double>(target, items);
            }
            return ticks;
        }

        public IScaleRange calculateMinMax(double? min, double? max)
        {
            // Unlike DateAxisScale, null bounds pass straight into AxisMinMax with no fallback.
            return new AxisMinMax(min, max);
        }

        public IScaleRange calculateCustomMinMax(double? min, double? max, double? customMin, double? customMax)
        {
            // Only the custom bounds that are supplied replace the computed ones.
            IScaleRange range = calculateMinMax(min, max);
            if (customMin.HasValue)
                range.MinValue = customMin;
            if (customMax.HasValue)
                range.MaxValue = customMax;
            return range;
        }

        public IScaleRange adjustMinMaxByOrigin(double min, double max, double origin)
        {
            // A NaN origin is ignored; otherwise only the bound on the origin's side moves.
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

        public virtual double calculateMajorUnit(double valueRangeInPixels, double minorUnit)
        {
            // Ignores both arguments and always returns the GetDoubleValue(1) constant.
            return ChartDataLoader.GetDoubleValue(1);
        }

        public List<double> generateMajorTicks(double min, double max, double majorUnit)
        {
            return BuildMajorTicks(min, max, GetMajorStep(min, max, majorUnit));
        }

        public List<double> generateMinorTicks(double min, double max, double majorUnit, double minorUnit)
        {
            return BuildMinorTicks(min, max, GetMinorStep(min, max, majorUnit, minorUnit));
        }

        public List<double> generateLabels(double min, double max, double majorUnit)
        {
            return BuildLabels(min, max, GetMajorStep(min, max, majorUnit));
        }

        public IScaleRange calculateValueRange(double min, double max)
        {
            return new AxisMinMax(min, max);
        }

        public virtual IInterfaceQuery queryInterface(string iid)
        {
            // Returns this only for the identifier TextResources decodes for key 61238;
            // OrdinalAxisScale defers to this check.
            if (iid == TextResources.DecodeText("", 61238))
            {
                return this;
            }
            else
            {
                return null;
            }
        }

        public LinearAxisScale()
        {
        }
    }
}
