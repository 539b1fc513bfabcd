using System;

namespace GrapeCity.ActiveReports.Core.Rendering
{
    /// <summary>
    /// The details of a report run that expressions read: when it runs, for whom, in which language, and
    /// the report's name and folder.
    /// </summary>
    internal interface IReportInformationService
    {
        DateTime ExecutionTime { get; }

        string UserID { get; }

        string Language { get; }

        string ReportFolder { get; }

        string ReportName { get; }
    }
}
