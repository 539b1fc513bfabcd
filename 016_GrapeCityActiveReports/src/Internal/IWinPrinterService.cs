namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// A printer service that works through a native Windows printer.
    /// </summary>
    internal interface IWinPrinterService : IPrinterService
    {
        void Init(IWinPrinter printer);
    }
}
