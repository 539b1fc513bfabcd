using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using System.Xml.XPath;
using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.Xml
{
	/// <summary>
	/// Works out the fields of a set of row nodes: their attributes ("@name") and child elements,
	/// in the order first seen. A child with child elements of its own is a nested data set, a
	/// child that repeats within one row an array of values, any other a single value. A row
	/// without child elements that holds text also has that text as a field named after it.
	/// </summary>
	internal static class QueryBuilder
	{
		public static List<XmlFieldDefinition> CalcSchema(XPathNodeIterator nodes, XmlNamespaceManager context)
		{
			var rows = new List<XPathNavigator>();
			// A clone is walked, so the caller's iterator keeps its position.
			var iterator = nodes.Clone();
			while (iterator.MoveNext())
				rows.Add(iterator.Current.Clone());
			return CalcFields(rows, context);
		}

		internal static List<XmlFieldDefinition> CalcFields(List<XPathNavigator> rows, XmlNamespaceManager context)
		{
			var names = new List<string>();
			var nodes = new Dictionary<string, List<XPathNavigator>>();
			var nested = new HashSet<string>();
			var repeated = new HashSet<string>();
			foreach (var row in rows)
			{
				var seen = new HashSet<string>();
				var node = row.Clone();
				if (node.MoveToFirstAttribute())
				{
					do
						Add(names, nodes, "@" + node.LocalName, null);
					while (node.MoveToNextAttribute());
					node.MoveToParent();
				}
				if (!HasElements(row) && row.Value.Trim().Length > 0)
					Add(names, nodes, row.LocalName, null);
				else if (node.MoveToFirstChild())
				{
					do
					{
						if (node.NodeType != XPathNodeType.Element)
							continue;
						Add(names, nodes, node.LocalName, node.Clone());
						if (HasElements(node))
							nested.Add(node.LocalName);
						if (!seen.Add(node.LocalName))
							repeated.Add(node.LocalName);
					} while (node.MoveToNext());
				}
			}

			return names.Select(name =>
			{
				var expression = XPathExpression.Compile(name);
				if (context != null)
					expression.SetContext(context);
				if (nested.Contains(name))
					return new XmlFieldDefinition(NodeKind.ChildDataSet, expression, typeof(IDataReader), name, CalcFields(nodes[name], context));
				if (repeated.Contains(name))
					return new XmlFieldDefinition(NodeKind.ArrayOfValues, expression, typeof(string[]), name);
				return XmlFieldDefinition.CreateSingleValue(name, expression);
			}).ToList();
		}

		internal static bool HasElements(XPathNavigator node)
		{
			return node.SelectChildren(XPathNodeType.Element).Count > 0;
		}

		private static void Add(List<string> names, Dictionary<string, List<XPathNavigator>> nodes, string name, XPathNavigator node)
		{
			if (!nodes.ContainsKey(name))
			{
				names.Add(name);
				nodes[name] = new List<XPathNavigator>();
			}
			if (node != null)
				nodes[name].Add(node);
		}
	}
}
