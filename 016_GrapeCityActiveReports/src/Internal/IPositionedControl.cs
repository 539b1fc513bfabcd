using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// A virtual control of a section: the point where a cross-section control starts or ends in it. The
    /// section records its position in the drawing context of each page it is drawn on.
    /// </summary>
    internal sealed class IPositionedControl : ARControl
    {
        public IPositionedControl(int controlIdentity)
        {
            ControlIdentity = controlIdentity;
            Visible = false;
        }

        public int ControlIdentity { get; }
    }
}
