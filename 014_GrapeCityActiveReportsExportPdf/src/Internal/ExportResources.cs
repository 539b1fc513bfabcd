/*
 * Derives from the shared Resources type without adding any members.
 */
namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    internal class ExportResources : Resources
    {
    }
}
