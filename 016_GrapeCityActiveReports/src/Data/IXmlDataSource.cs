using System.Xml;

namespace GrapeCity.ActiveReports.Data
{
    /// <summary>
    /// A data source that writes itself into the DataSources element of a layout.
    /// </summary>
    public interface IXmlDataSource
    {
        void XmlWrite(XmlDocument document, XmlElement dataSourcesNode);
    }
}
