using System.Linq;
using System.Reflection;
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Type checks of the option serializer.
    internal static class JsonTypeChecks
    {
        public static bool HasCustomAttribute(object value, string property, Type attributeType)
        {
            PropertyInfo info = value?.GetType().GetProperty(property);
            return info != null && info.IsDefined(attributeType, true);
        }

        // The name of the option interface that the value's own class adds (not one its base class implements, nor IChartOption).
        public static string GetUniqueInterfaceName(object value)
        {
            Type type = value.GetType();
            Type[] inherited = type.BaseType?.GetInterfaces() ?? new Type[0];
            Type own = type.GetInterfaces().FirstOrDefault(i => i != typeof(IChartOption) && !inherited.Contains(i));
            return own?.Name;
        }
    }
}
