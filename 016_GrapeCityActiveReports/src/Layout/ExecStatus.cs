using System;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// State of a layout process.
    /// </summary>
    public enum ExecStatus
    {
        Init,
        InProgress,
        CompletedInBuffer,
        Completed,
        Cancelled
    }
}
