using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// A check box field of a PDF form; CheckStyle names the mark (Check, Circle, Cross, ...).
    /// </summary>
    public interface IInputCheckBoxField : IReportItem
    {
        string FieldName { get; }

        bool ReadOnly { get; }

        bool Required { get; }

        string CheckStyle { get; }

        bool Checked { get; }
    }
}
