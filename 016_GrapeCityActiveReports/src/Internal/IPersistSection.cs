using System.Xml;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// A section that reads and writes itself as XML of a layout.
    /// </summary>
    internal interface IPersistSection
    {
        bool WriteXml(XmlElement sectionNode);

        bool ReadXml(XmlNode sectionNode);
    }
}
