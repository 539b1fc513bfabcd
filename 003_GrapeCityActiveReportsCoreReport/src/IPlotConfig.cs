using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The evaluated settings of a plot: label overlapping, bar lines, series arrangement and the overlays, custom labels and pointers drawn over it.
    /// </summary>
    public interface IPlotConfig
    {
        Definition.OverlappingLabels OverlappingLabels { get; }

        IStyle BarLineStyle { get; }

        SeriesArrangement SeriesArrangement { get; }

        IEnumerable<IOverlay> Overlays { get; }

        IEnumerable<ICustomLabel> CustomLabels { get; }

        IEnumerable<IPointer> Pointers { get; }

        IBarSettings Bar { get; }
    }
}
