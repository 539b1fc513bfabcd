using System.ComponentModel;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Shows a report's data source in a property grid by its type name.
    /// </summary>
    internal sealed class DataSourceConverter : TypeConverter
    {
    }
}
