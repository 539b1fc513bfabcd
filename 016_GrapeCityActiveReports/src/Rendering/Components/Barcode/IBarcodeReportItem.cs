using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Rendering.Components.Barcode
{
    /// <summary>
    /// A barcode item.
    /// </summary>
    public interface IBarcodeReportItem : IReportItem
    {
    }
}
