// Stand-in: the rendering core's theme service, which the library does not hold. The library has no report themes
// (the report model reads none, the expressions name none), so this stand-in holds none.
namespace GrapeCity.ActiveReports.Core.Rendering
{
    /// <summary>
    /// The themes of a report, which its expressions read: none (a stand-in).
    /// </summary>
    internal sealed class ThemeService
    {
    }
}
