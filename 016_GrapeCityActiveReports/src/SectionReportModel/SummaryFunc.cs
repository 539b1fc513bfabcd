/*
 * The aggregate functions a summary can compute, listed in a fixed order.
 */
using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The function a summary computes.
    /// </summary>
    public enum SummaryFunc
    {
        Sum,
        Avg,
        Count,
        Min,
        Max,
        Var,
        VarP,
        StdDev,
        StdDevP,
        DSum,
        DAvg,
        DCount,
        DVar,
        DVarP,
        DStdDev,
        DStdDevP
    }
}
