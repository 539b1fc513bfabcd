using System;
using System.ComponentModel;
using System.Xml;

namespace GrapeCity.ActiveReports.Data
{
    /// <summary>
    /// Reads a data source kept in a layout: an element named after the data source class of this namespace
    /// (XMLDataSource, CsvDataSource, JsonDataSource, DbDataSource), whose attributes are its properties.
    /// </summary>
    internal static class ProviderSerializer
    {
        public static object Deserialize(XmlNode node)
        {
            var type = typeof(ProviderSerializer).Assembly.GetType(typeof(ProviderSerializer).Namespace + "." + node.Name, false);
            if (type == null || type.IsAbstract)
                throw new ReportException("Unknown data source: " + node.Name);
            var source = Activator.CreateInstance(type);
            foreach (XmlAttribute attribute in node.Attributes)
            {
                var property = TypeDescriptor.GetProperties(type)[attribute.Name];
                if (property != null && !property.IsReadOnly)
                    property.SetValue(source, property.Converter.ConvertFromInvariantString(attribute.Value));
            }
            return source;
        }
    }
}
