using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Rdf;
using GrapeCity.ActiveReports.Rendering.IO;

namespace GrapeCity.ActiveReports
{
    public static partial class PrintExtension
    {
        /// <summary>
        /// Prints a page report: rendered into a section document, which is printed page by page;
        /// the print dialog comes first when the settings ask for it.
        /// </summary>
        public static void Print(PageDocument document, PrinterSettings settings)
        {
            var streams = new MemoryStreamProvider();
            document.Render(new RdfRenderingExtension(), streams, null);
            var pages = new SectionDocument();
            using (var stream = streams.GetPrimaryStream().OpenStream())
                pages.Load(stream);
            Print(pages, settings?.ShowPrintDialog ?? false);
        }
    }
}
