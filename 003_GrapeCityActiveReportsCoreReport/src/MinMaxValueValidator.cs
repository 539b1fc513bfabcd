/*
 * Validates one end of an axis range. Only two Dimension types are allowed, and the new value is
 * paired with the other end stored on the owning axis so that a maximum below the minimum is
 * rejected. isMaximum says which end is being set, and rejected values are reported and become
 * null.
 */
using System;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class MinMaxValueValidator : ValidatorBase<Dimension>
    {
        private bool isMaximum;
        public MinMaxValueValidator(bool strictMode, bool isMaximum = true) : base(strictMode)
        {
            this.isMaximum = isMaximum;
        }
        public override Dimension validate(Dimension value, string propertyName, object owner)
        {
            if (value == null)
            {
                return null;
            }
            if ((int)value.type != 0 && (int)value.type != ChartDataLoader.GetIntValue(1))
            {
                this.ReportErrors<ValueOptionType>(value.type, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
                return null;
            }
            // The owner must be an IAxis2 or the cast throws; the comparison is skipped when
            // either end is unset.
            IAxis2 axis = (IAxis2)owner;
            Dimension max = isMaximum ? value : axis.max;
            Dimension min = isMaximum ? axis.min : value;
            // Setting a maximum of 5 while axis.min is 10 reports 5 with 10 as the argument and
            // returns null; equal values pass.
            if (max != null && min != null && max.value < min.value)
            {
                object[] args = new object[ChartDataLoader.GetIntValue(1)];
                args[ChartDataLoader.GetIntValue(0)] = min.value;
                this.ReportErrors<double>(max.value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(73), args);
                return null;
            }
            return value;
        }
    }
}
