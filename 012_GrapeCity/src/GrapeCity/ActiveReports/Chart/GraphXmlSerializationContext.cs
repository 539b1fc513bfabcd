using System.Collections;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Chart.Drawing;
using System.Xml;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// The state one export or import shares: the document, the ids of the components already
	/// written or read, and the fonts already read.
	/// </summary>
	public sealed class GraphXmlSerializationContext
	{
		public enum DirectionType
		{
			ToXml,
			FromXml
		}

		public GraphXmlSerializationContext(ISharpGraph repository, DirectionType direction, XmlDocument doc, bool includeData)
			: this(direction, doc, includeData, true)
		{
			Repository = repository;
		}

		public GraphXmlSerializationContext(DirectionType direction, XmlDocument doc, bool includeData, bool registerComponents)
		{
			Direction = direction;
			Doc = doc;
			IncludeData = includeData;
			if (registerComponents)
				RegisteredComponents = new Hashtable();
		}

		public DirectionType Direction { get; }

		public XmlDocument Doc { get; }

		public bool IncludeData { get; }

		/// <summary>The chart whose component ids are kept across exports.</summary>
		public ISharpGraph Repository { get; }

		/// <summary>Component to id, for this export or import.</summary>
		public Hashtable RegisteredComponents { get; }

		public bool StrictImport { get; set; }

		internal Dictionary<string, Font> Fonts { get; } = new Dictionary<string, Font>();
	}
}
