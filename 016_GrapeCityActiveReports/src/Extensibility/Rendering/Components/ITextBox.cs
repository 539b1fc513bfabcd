namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// A text box: its evaluated value and the text it shows.
    /// </summary>
    public interface ITextBox : IReportItem
    {
        object Value { get; }

        string ContentValue { get; }
    }
}
