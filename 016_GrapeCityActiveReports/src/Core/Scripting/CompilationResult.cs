namespace GrapeCity.ActiveReports.Core.Scripting
{
    /// <summary>
    /// One message of the script compiler: its text, severity and the line of the source it is on.
    /// </summary>
    public sealed class CompilationResult
    {
        public CompilationResult(string message, Severity severity, int lineNumber)
        {
            Message = message;
            Severity = severity;
            LineNumber = lineNumber;
        }

        public string Message { get; }

        public Severity Severity { get; }

        public int LineNumber { get; }
    }
}
