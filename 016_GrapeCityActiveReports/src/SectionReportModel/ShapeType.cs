using System;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The kind of a shape control.
    /// </summary>
    public enum ShapeType
    {
        Rectangle,
        Ellipse,
        RoundRect
    }
}
