// The kind of a pointer event (down, move, up …) that an interactive host reports; the part names no member.
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal enum MotionEventAction
    {
    }
}
