/*
 * Holds the window length shared by the periodic indicators. A value is stored only when the
 * setter's condition accepts it; otherwise the getter falls back to a loaded default.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    abstract class PeriodicIndicatorBase : IndicatorBase
    {
        private double? periodValue;

        public double? period
        {
            get
            {
                if ((!periodValue.HasValue ? 0 : 1) == 0)
                {
                    return new double?(((double)(ChartDataLoader.GetIntValue(3))));
                }
                return new double?(((double)(periodValue.Value)));
            }

            set
            {
                SetPeriod(value);
            }
        }

        public PeriodicIndicatorBase(double? period)
        {
            SetPeriod(period);
        }
        private void SetPeriod(double? value)
        {
            // Rejects null, NaN and any value not above a loaded lower bound. A rejected value
            // leaves the stored period untouched, so a constructor given null keeps the default.
            if ((((!DoubleHelper.isNaN(value) ? 0 : 1) == 0 ? (value != null ? 0 : 1) == 0 : false) ? (((value.GetValueOrDefault() > ChartDataLoader.GetIntValue(1)) && value.HasValue ? 0 : 1) == 0) : false))
            {
                {
                    periodValue = value;
                }
            }
        }
    }
}
