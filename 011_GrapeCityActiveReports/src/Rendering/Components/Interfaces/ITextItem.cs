using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Rendering.Components.Interfaces
{
    /// <summary>
    /// An item showing a value as text.
    /// </summary>
    internal interface ITextItem : IReportItem
    {
        object Value { get; }
    }
}
