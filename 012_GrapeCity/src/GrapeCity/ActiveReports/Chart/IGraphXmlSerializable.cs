/*
 * Contract for writing an item to a named XmlNode and reading it back, both through a shared
 * serialization context.
 */
using System.Xml;

namespace GrapeCity.ActiveReports.Chart
{
	public interface IGraphXmlSerializable
	{
		XmlNode ToXml(string nodeName, GraphXmlSerializationContext context);

		void FromXml(XmlNode node, GraphXmlSerializationContext context);
	}
}
