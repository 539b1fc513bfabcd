namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// How a document is printed.
    /// </summary>
    public class PrinterSettings
    {
        /// <summary>Whether the print dialog is shown before printing.</summary>
        public bool ShowPrintDialog { get; set; }
    }
}
