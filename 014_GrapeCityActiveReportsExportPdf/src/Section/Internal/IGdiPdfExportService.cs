using System.IO;
using GrapeCity.ActiveReports.Document;

namespace GrapeCity.ActiveReports.Export.Pdf.Section.Internal
{
	/// <summary>
	/// The desktop (GDI) PDF exporter that PdfExportServiceLocator loads from its own assembly on Windows, when
	/// that assembly is there.
	/// </summary>
	public interface IGdiPdfExportService
	{
		void Export(SectionDocument document, RenderingSettings settings, Stream stream);
	}
}
