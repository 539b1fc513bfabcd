using System.ComponentModel;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Shows an image property of a report in a property grid.
    /// </summary>
    internal sealed class ImageConverter : TypeConverter
    {
    }
}
