using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A gauge's needle as it renders: where it ends, its widths and its style.
    /// </summary>
    public interface IPointer
    {
        object End { get; }

        Length NeedleWidth { get; }

        Length NeedlePinWidth { get; }

        IStyle Style { get; }
    }
}
