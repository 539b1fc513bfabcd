using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// Handles the adding or removing of a control.
    /// </summary>
    public delegate void ARControlEventHandler(object sender, ARControlEventArgs e);
}
