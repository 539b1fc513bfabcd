using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Xml.XPath;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.Xml
{
	/// <summary>
	/// Makes the field for a name that the reader's schema does not hold: the name is an XPath
	/// expression relative to the row. When it selects elements with child elements of their own,
	/// the field is a nested data set; otherwise a single value.
	/// </summary>
	internal static class FieldResolver
	{
		public static XmlFieldDefinition ResolveField(string name, XPathNavigator navigator, XmlNamespaceManager namespaceManager)
		{
			var expression = XPathExpression.Compile(name);
			if (namespaceManager != null)
				expression.SetContext(namespaceManager);

			if (navigator != null && navigator.Evaluate(expression) is XPathNodeIterator selected)
			{
				var nodes = new List<XPathNavigator>();
				while (selected.MoveNext())
					nodes.Add(selected.Current.Clone());
				if (nodes.Exists(QueryBuilder.HasElements))
					return new XmlFieldDefinition(NodeKind.ChildDataSet, expression, typeof(IDataReader), name, QueryBuilder.CalcFields(nodes, namespaceManager));
			}
			return XmlFieldDefinition.CreateSingleValue(name, expression);
		}
	}
}
