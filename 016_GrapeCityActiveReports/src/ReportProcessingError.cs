namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// What went wrong when a section report was loaded or run.
    /// </summary>
    public enum ReportProcessingError
    {
        InvalidReport,
        InvalidData,
        InvalidQueryParameters,
        ScriptCompilationFailed,
        ScriptError
    }
}
