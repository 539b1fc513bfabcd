using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.Tools
{
    internal static partial class WinCoreTools
    {
        /// <summary>
        /// The printer service of the Windows printing services: there is none here, so callers use
        /// the platform-neutral one.
        /// </summary>
        public static IPrinterService GetPrinterService() => null;

        /// <summary>
        /// The native Windows printer of the given name, driver and port: there is none here.
        /// </summary>
        public static IWinPrinter GetWinPrinter(string printerName, string driverName, string portName) => null;

        /// <summary>The services of section reports that Windows gives; here, those of this library.</summary>
        public static void GetServices(out IUiService uiService, out IWinFormsService winFormsService, out IRichTextService richTextService,
            out IGdiChartRenderer chartRenderer, out IOleObjectRenderer oleRenderer, out ICustomControlRenderer customControlRenderer)
        {
            uiService = new UiService();
            winFormsService = new WinFormsService();
            richTextService = new RichTextService();
            chartRenderer = new GdiChartRenderer();
            oleRenderer = new OleObject();
            customControlRenderer = new CustomControl();
        }

        /// <summary>The GDI text metrics of Windows: none here, so the metrics come from the font resolver.</summary>
        public static IMetricsProvider GetRTextMetricsFactory() => null;
    }
}
