namespace GrapeCity.ActiveReports.Core.Scripting
{
    /// <summary>
    /// How serious a compiler message is; errors rank above warnings.
    /// </summary>
    public enum Severity
    {
        Info,
        Warning,
        Error
    }
}
