using System.ComponentModel;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Converts a report's culture to and from its name.
    /// </summary>
    internal sealed class CultureConverter : CultureInfoConverter
    {
    }
}
