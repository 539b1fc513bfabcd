namespace GrapeCity.ActiveReports.Core.Rendering
{
    /// <summary>
    /// Stand-in for the rendering core's theme service, which resolves the themes a report names (theme files
    /// and the values their expressions read). The library has no report themes: the report model reads none
    /// and the expression engine has no theme names, so this stand-in holds none and answers nothing.
    /// </summary>
    internal sealed class ThemeService
    {
    }
}
