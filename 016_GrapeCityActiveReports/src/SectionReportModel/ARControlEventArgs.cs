using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The control a section added or removed.
    /// </summary>
    public class ARControlEventArgs : EventArgs
    {
        public ARControlEventArgs(ARControl control)
        {
            Control = control;
        }

        public ARControl Control { get; }
    }
}
