// The namespace that Section/PdfDocumentOptions.cs imports; none of its types is called by part 014.
namespace GrapeCity.ActiveReports.Drawing.Converters
{
}
