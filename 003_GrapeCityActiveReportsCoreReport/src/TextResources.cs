// Stand-in for the decoder of the part's hidden strings. The encoded text is not shipped, and none is decoded:
// each call returns a stable token built from its arguments (the same call gives the same token).
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal static class TextResources
    {
        public static string DecodeText(string key, int id) => "T" + id + (string.IsNullOrEmpty(key) ? "" : "_" + key);
    }
}
