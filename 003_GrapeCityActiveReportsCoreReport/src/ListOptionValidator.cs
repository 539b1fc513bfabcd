/*
 * Requires a list of aggregate operations to be present. A non-null list is returned as it is,
 * while null is reported under its own error code and still returned as null.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ListOptionValidator : ValidatorBase<List<IAggregateOperation>>
    {
        public ListOptionValidator(bool strictMode) : base(strictMode)
        {
        }
        public override List<IAggregateOperation> validate(List<IAggregateOperation> value, string propertyName, object owner)
        {
            if (value != null)
            {
                return value;
            }
            // No replacement list is created, so the caller still receives null.
            this.ReportErrors<List<IAggregateOperation>>(value, propertyName, owner, (ErrorCode)ChartDataLoader.GetIntValue(16), Array.Empty<object>());
            return value;
        }
    }
}
