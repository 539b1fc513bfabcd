using System.IO;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Export.Html;

namespace GrapeCity.ActiveReports.Export
{
	/// <summary>
	/// An export filter of section documents: it writes the pages of a page range (all pages for an empty
	/// range) of a document to a stream, a file or an HTML output.
	/// </summary>
	public interface IDocumentExport
	{
		void Export(SectionDocument document, Stream stream, string pageRange);

		void Export(SectionDocument document, string filePath, string pageRange);

		void Export(SectionDocument document, IOutputHtml outputHandler, string pageRange);
	}
}
