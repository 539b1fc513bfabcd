using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// How a picture is sized in its control.
    /// </summary>
    public enum SizeModes
    {
        Clip,
        Stretch,
        Zoom
    }
}
