using GrapeCity.ActiveReports.Rendering.Components;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// A canvas that keeps the interactive areas (actions, tooltips) of what is drawn on it.
    /// </summary>
    public interface IInteractiveAreaRenderer
    {
        void RenderInteractiveArea(InteractiveArea area);
    }
}
