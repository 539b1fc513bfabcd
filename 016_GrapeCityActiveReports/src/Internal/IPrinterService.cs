namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Gives the paper and orientation that a report's page settings come to on the printer.
    /// </summary>
    internal interface IPrinterService
    {
        PrinterPageSettings ApplyPrinterSettings(PageSettings pageSettings);

        bool IsLandscape(PageSettings pageSettings);
    }
}
