using GrapeCity.ActiveReports.PageReportModel;

namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// An item that keeps at least a fixed size, whatever its frame (undefined: its frame's).
    /// </summary>
    public interface IFixedSizeItem
    {
        Length FixedWidth { get; }

        Length FixedHeight { get; }
    }
}
