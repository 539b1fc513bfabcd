/*
 * A points configuration that lists its axes as IAxis2 items.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IPointsConfigOption
    {
        List<IAxis2> axes { get; }
    }
}
