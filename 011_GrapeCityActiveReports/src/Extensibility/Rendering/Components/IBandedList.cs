namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A banded list: bands repeated over its data, like a data region.
    /// </summary>
    public interface IBandedList : IReportItem
    {
    }
}
