using System.Globalization;

namespace GrapeCity.ActiveReports.Core.Rendering
{
    /// <summary>
    /// What expressions are evaluated against: named values ("Fields!Name", "Parameters!Name",
    /// "Globals!Name") and functions (RowNumber, ...).
    /// </summary>
    internal interface IEvaluationContext
    {
        object GetValue(string name);

        object Invoke(string name, object[] args);

        CultureInfo Culture { get; }

        /// <summary>The same context for items rendered in another rendering context.</summary>
        IEvaluationContext Fork(RenderingContext renderingContext);
    }
}
