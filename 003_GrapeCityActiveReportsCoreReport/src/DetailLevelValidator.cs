/*
 * Rejects the single DetailLevel value configured as invalid at construction, reporting it and
 * substituting the configured fallback level. Every other level passes unchanged, including the
 * fallback itself.
 */
using System;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class DetailLevelValidator : ValidatorBase<DetailLevel>
    {
        private readonly DetailLevel fallbackLevel;
        private readonly DetailLevel invalidLevel;
        public DetailLevelValidator(bool strictMode, DetailLevel fallbackLevel, DetailLevel invalidLevel) : base(strictMode)
        {
            this.fallbackLevel = fallbackLevel;
            this.invalidLevel = invalidLevel;
        }
        public override DetailLevel validate(DetailLevel value, string propertyName, object owner)
        {
            if (value == invalidLevel)
            {
                // The error carries the enum's string form rather than its raw value, so the
                // message shows the level's name.
                this.ReportErrors<string>(EnumHelpers._enumValueToString((Enum)value, typeof(DetailLevel)), propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(17), Array.Empty<object>());
                return fallbackLevel;
            }
            return value;
        }
    }
}
