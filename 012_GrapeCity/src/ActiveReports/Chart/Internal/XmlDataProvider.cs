using System;
using System.Collections;
using System.Xml;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// The texts of the nodes an XPath selects in an XML data source.
	/// </summary>
	internal sealed class XmlDataProvider : IItemCollection
	{
		private readonly ArrayList values = new ArrayList();

		public XmlDataProvider(object dataSource, string path)
		{
			XmlNode root = dataSource as XmlNode;
			if (root == null)
				throw new ArgumentException(path);
			foreach (XmlNode node in root.SelectNodes(path))
				values.Add(node.InnerText);
		}

		public int Count => values.Count;

		public object this[int index] => index < values.Count ? values[index] : null;
	}
}
