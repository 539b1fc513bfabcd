/*
 * Read-only description of a fillable PDF form text field as a report item: its field name,
 * required and read-only flags, values and input limits.
 */
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// A fillable text field of a PDF form.
    /// </summary>
    public interface IInputTextField : IReportItem
    {
        string FieldName { get; }

        bool ReadOnly { get; }

        bool Required { get; }

        string Value { get; }

        string ContentValue { get; }

        int MaxLength { get; }

        bool Multiline { get; }

        bool Password { get; }

        bool SpellCheck { get; }
    }
}
