// PdfSettingsBuilder imports this namespace; it calls nothing of it.
namespace GrapeCity.Documents.Pdf.Security
{
}
