// PdfRenderingExtension imports this namespace (the engine's); it calls nothing of it.
namespace GrapeCity.ActiveReports.Rendering.Settings
{
}
