using System;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Rdf;
using GrapeCity.ActiveReports.Rendering.IO;

namespace GrapeCity.ActiveReports
{
    public static partial class PrintExtension
    {
        /// <summary>
        /// Prints a page report: rendered into a section document, which is printed page by page;
        /// the print dialog comes first when the settings ask for it. A report that the renderer cannot lay
        /// out (it writes no stream then, or throws) prints nothing, and the error says so.
        /// </summary>
        public static void Print(PageDocument document, PrinterSettings settings)
        {
            var streams = new MemoryStreamProvider();
            document.Render(new RdfRenderingExtension(), streams, null);
            var rendered = streams.GetPrimaryStream() ?? throw new InvalidOperationException("The report " + document.PageReport.Report.Name + " could not be laid out: there is nothing to print.");
            var pages = new SectionDocument();
            using (var stream = rendered.OpenStream())
                pages.Load(stream);
            Print(pages, settings?.ShowPrintDialog ?? false);
        }
    }
}
