/*
 * Supplies linear axis scale calculations: rounding a value down or up to a multiple of a step,
 * and wrapping minimum and maximum pairs into AxisMinMax ranges. LinearAxisScalePolicy, shared
 * through one static instance, hands itself out as the axis scale only for one scale type on axis
 * type 0. Interface queries compare the requested name with a decoded resource string and
 * otherwise defer to the base class.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal partial class ValueAxisScale : ILinearScaleCalculator, IAxisScale, IInterfaceQuery
    {
        public virtual IScaleRange calculateMinMax(double? a, double? b)
        {
            return new AxisMinMax(a, b);
        }

        /// <summary>
        /// Rounds a up to a multiple of step b; a value that is already a multiple comes back
        /// unchanged, e.g. a=15, b=5 gives 15.
        /// </summary>
        public double calculateNiceMax(double a, double b)
        {
            // Swaps a step equal to the loader's value for 0 for its value for 1 before the step
            // is used as a divisor.
            if (b == ChartDataLoader.GetDoubleValue(0))
            {
                b = ChartDataLoader.GetDoubleValue(1);
            }

            if (MathHelper.floor(a / b) * b == a)
            {
                return a;
            }

            return (MathHelper.floor(a / b) + ChartDataLoader.GetDoubleValue(1)) * b;
        }

        public double calculateNiceMin(double a, double b)
        {
            if (b == ChartDataLoader.GetDoubleValue(0))
            {
                b = ChartDataLoader.GetDoubleValue(1);
            }

            // Rounds down, e.g. a=17, b=5 gives floor(3.4)*5 = 15.
            return MathHelper.floor(a / b) * b;
        }

        public IScaleRange calculateValueRange(double a, double b)
        {
            return new AxisMinMax(a, b);
        }

        public virtual IInterfaceQuery queryInterface(string a)
        {
            if (a == TextResources.DecodeText("", 60296))
            {
                return this;
            }

            return null;
        }
    }

    internal class LinearAxisScalePolicy : ValueAxisScale, IAxisScalePolicyProvider, IInterfaceQuery
    {
        public static readonly LinearAxisScalePolicy _xLinearAxisScalePolicy = new LinearAxisScalePolicy();

        /// <summary>
        /// Returns null for any other scale type or axis type, so callers must check the result.
        /// </summary>
        public IAxisScale buildAxisScalePolicy(IAxisOptionModel a, ValueScaleType b)
        {
            if ((int)b == ChartDataLoader.GetIntValue(1) && a.axisType == 0)
            {
                return this;
            }

            return null;
        }

        public override IInterfaceQuery queryInterface(string a)
        {
            if (a == TextResources.DecodeText("", 57414))
            {
                return this;
            }

            // Names this class does not match fall through to ValueAxisScale's own check.
            return base.queryInterface(a);
        }
    }
}
