using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;

namespace GrapeCity.ActiveReports.Data
{
	/// <summary>
	/// An XML document as the data of a section report: each node the recordset pattern (an XPath) selects is a record,
	/// and a field is an XPath relative to the record ("Name", "@id", "Customer/City").
	/// </summary>
	public class XMLDataSource : PageDataSource
	{
		private const string XPathPrefix = "xpath:";
		private const string DataTypeAttribute = "DataType";

		private XmlNodeList _nodeList;

		/// <summary>
		/// Gets or sets the path or URL of the XML document.
		/// </summary>
		public string FileURL { get; set; }

		/// <summary>
		/// Gets or sets the XPath that selects the records.
		/// </summary>
		public string RecordsetPattern { get; set; }

		/// <summary>
		/// The recordset pattern with the report's parameters put in; used instead of <see cref="RecordsetPattern"/> when set.
		/// </summary>
		internal string ProcessedRecordsetPattern { get; set; }

		/// <summary>
		/// Opens the document named by <see cref="FileURL"/>; without it the document is read from the path or URL itself.
		/// </summary>
		internal Func<string, Stream> ResourceLocator { get; set; }

		/// <summary>
		/// Gets or sets the records. Read first, the document is loaded and the pattern applied; set, the records are
		/// given (the rows of a subreport) and reading starts over.
		/// </summary>
		public XmlNodeList NodeList
		{
			get
			{
				if (_nodeList == null)
					_nodeList = Load();
				return _nodeList;
			}
			set
			{
				_nodeList = value;
				CurrentPosition = 0;
			}
		}

		/// <summary>
		/// Gets the index of the current record.
		/// </summary>
		public int CurrentPosition { get; private set; }

		/// <summary>
		/// Gets whether the position is past the last record.
		/// </summary>
		public bool EOF => CurrentPosition >= NodeList.Count;

		public void MoveFirst() => CurrentPosition = 0;

		public void MoveNext() => CurrentPosition++;

		/// <summary>
		/// Starts reading over from the first record.
		/// </summary>
		internal void Reset() => CurrentPosition = 0;

		/// <summary>
		/// Readies the records for a reader: the current record is the first one.
		/// </summary>
		internal void InitializeValues() => CurrentPosition = 0;

		/// <summary>
		/// Gets whether the XPath selects anything in the current record.
		/// </summary>
		public bool FieldExists(string name)
		{
			var node = CurrentNode;
			return node != null && node.SelectSingleNode(Path(name)) != null;
		}

		/// <summary>
		/// The value of a field of the current record: the nodes it selects when they are several or have child elements
		/// (the records of a subreport), else the text of the node.
		/// </summary>
		/// <param name="name">An XPath relative to the record.</param>
		/// <param name="throwException">Whether a field that selects nothing throws rather than giving null.</param>
		public object Field(string name, bool throwException)
		{
			return Field(name, throwException, true);
		}

		/// <summary>
		/// The value of a field of the current record, as <see cref="Field(string, bool)"/> gives it; for a control that
		/// formats its value (<paramref name="isOutputFormatNull"/> false) the text of an element with a DataType attribute
		/// is converted to that type, so that the format applies.
		/// </summary>
		public object Field(string name, bool throwException, bool isOutputFormatNull)
		{
			var node = CurrentNode;
			var nodes = node?.SelectNodes(Path(name));
			if (nodes == null || nodes.Count == 0)
			{
				if (throwException)
					throw new ArgumentException("The field " + name + " is not found.", nameof(name));
				return null;
			}
			if (nodes.Count > 1 || nodes[0].ChildNodes.Cast<XmlNode>().Any(child => child.NodeType == XmlNodeType.Element))
				return nodes;
			if (nodes[0] is XmlAttribute attribute)
				return attribute.Value;
			var dataType = isOutputFormatNull ? null : (nodes[0] as XmlElement)?.GetAttribute(DataTypeAttribute);
			var type = string.IsNullOrEmpty(dataType) ? null : Type.GetType(dataType, false, true);
			return type == null ? nodes[0].InnerText : Convert.ChangeType(nodes[0].InnerText, type, CultureInfo.InvariantCulture);
		}

		private XmlNode CurrentNode => EOF ? null : NodeList[CurrentPosition];

		private static string Path(string name) =>
			name.StartsWith(XPathPrefix, StringComparison.OrdinalIgnoreCase) ? name.Substring(XPathPrefix.Length) : name;

		private XmlNodeList Load()
		{
			var document = new XmlDocument();
			if (!string.IsNullOrEmpty(FileURL))
			{
				var stream = ResourceLocator?.Invoke(FileURL);
				if (stream != null)
				{
					using (stream)
						document.Load(stream);
				}
				else
				{
					document.Load(FileURL);
				}
			}
			var pattern = ProcessedRecordsetPattern ?? RecordsetPattern;
			return document.SelectNodes(string.IsNullOrEmpty(pattern) ? "/*" : pattern);
		}
	}
}
