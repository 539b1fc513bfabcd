using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Reads layouts of version 4 and later, and the component tray of a layout: the report's properties are
    /// the attributes of the root, its sections, parameters, calculated fields, page settings and script its
    /// child elements; the tray holds components (data sources) by their class and properties.
    /// </summary>
    internal sealed class SerializationManager
    {
        private readonly IDesignerHost _host;

        public SerializationManager() : this(null)
        {
        }

        public SerializationManager(IDesignerHost host)
        {
            _host = host;
        }

        /// <summary>The names of the components a layout refers to, by component.</summary>
        public Hashtable NameTable { get; set; } = new Hashtable();

        /// <summary>Reads the layout into the report; gives the names of the attributes and elements it did not know.</summary>
        public ArrayList Deserialize(SectionReport report, XmlDocument document)
        {
            var errors = new ArrayList();
            var root = document.DocumentElement;
            var properties = TypeDescriptor.GetProperties(report);
            foreach (XmlAttribute attribute in root.Attributes)
            {
                var property = properties[attribute.Name];
                if (property == null || property.IsReadOnly)
                {
                    if (attribute.Name != "Version")
                        errors.Add(attribute.Name);
                    continue;
                }
                property.SetValue(report, property.Converter.ConvertFromInvariantString(attribute.Value));
            }
            foreach (XmlNode node in root.ChildNodes)
            {
                if (node.NodeType != XmlNodeType.Element)
                    continue;
                switch (node.Name)
                {
                    case "Sections":
                        report.Sections.ReadXml(node);
                        break;
                    case "Script":
                        report.Script = node.InnerText;
                        break;
                    case "PageSettings":
                        report.PageSettings.XMLRead(node);
                        break;
                    case "Parameters":
                        report.Parameters.ReadXml(node);
                        break;
                    case "CalculatedFields":
                        report.CalculatedFields.XMLRead(node);
                        break;
                    case "ReportComponentTray":
                        ReadComponentTray(report, node);
                        break;
                    default:
                        errors.Add(node.Name);
                        break;
                }
            }
            return errors;
        }

        /// <summary>A component of the designer's tray as an element named after its class, its properties of simple types as attributes.</summary>
        public XmlNode WriteComponentTray(XmlDocument document, IComponent component)
        {
            var node = document.CreateElement(component.GetType().Name);
            if (component.Site != null)
                node.SetAttribute("Name", component.Site.Name);
            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(component))
            {
                if (property.IsReadOnly || !property.Converter.CanConvertTo(typeof(string)) || !property.Converter.CanConvertFrom(typeof(string)))
                    continue;
                var value = property.GetValue(component);
                if (value != null && property.ShouldSerializeValue(component))
                    node.SetAttribute(property.Name, property.Converter.ConvertToInvariantString(value));
            }
            return node;
        }

        /// <summary>Adds the components of the tray to the report's components (to the designer's container in a designer).</summary>
        public void ReadComponentTray(SectionReport report, XmlNode node)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element)
                    continue;
                var component = Data.ProviderSerializer.Deserialize(child) as IComponent;
                if (component == null)
                    continue;
                var name = child.Attributes?.GetNamedItem("Name")?.Value;
                if (_host != null)
                    _host.Container.Add(component, name);
                else
                    report.Components.Add(component, name);
            }
        }
    }
}
