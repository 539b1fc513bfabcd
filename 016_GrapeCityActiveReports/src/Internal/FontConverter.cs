using System.ComponentModel;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Shows a font property of a control in a property grid.
    /// </summary>
    internal sealed class FontConverter : TypeConverter
    {
    }
}
