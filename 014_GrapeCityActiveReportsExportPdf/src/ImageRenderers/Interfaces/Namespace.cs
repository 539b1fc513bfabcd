// The namespace that Section/PdfExport.cs imports; none of its types is called yet.
namespace GrapeCity.ActiveReports.ImageRenderers.Interfaces
{
}
