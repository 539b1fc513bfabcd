// The namespace that Internal/PdfSecuritySettings.cs imports; its PdfPermissions comes from
// GrapeCity.ActiveReports.Export.Pdf, so none of this namespace's types is called.
namespace DataDynamics.DDLib.PdfEngine.Security
{
}
