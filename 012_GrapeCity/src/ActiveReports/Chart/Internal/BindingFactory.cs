using System.Collections.Generic;
using System.Globalization;
using System.Text;
using GrapeCity.ActiveReports.Chart.Parser;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Parses binding text: a comma-separated list of expressions, each a column or property
	/// name, a number, a quoted string, or a formula. The list is a chain: each list node holds
	/// an expression and then the rest of the list. Nodes are named as the binding code reads
	/// them.
	/// </summary>
	internal sealed class BindingFactory
	{
		private const string ListName = "List";
		private const string TextName = "Text";

		public TextNode Parse(string text)
		{
			List<string> parts = Split(text);
			TextNode list = null;
			for (int i = parts.Count - 1; i >= 0; i--)
			{
				TextNode node = new TextNode(ListName, null);
				node.Children.Add(Expression(parts[i].Trim()));
				if (list != null)
					node.Children.Add(list);
				list = node;
			}
			return list ?? new TextNode(ListName, null);
		}

		private static TextNode Expression(string part)
		{
			TextNode expression = new TextNode(ResourceStrings.GetString(15178), null);
			double number;
			if (part.Length >= 2 && part[0] == '"' && part[part.Length - 1] == '"')
				expression.Children.Add(Primary(ResourceStrings.GetString(15072), part.Substring(1, part.Length - 2)));
			else if (double.TryParse(part, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
				expression.Children.Add(Primary(ResourceStrings.GetString(15062), part));
			else if (IsName(part))
			{
				TextNode reference = new TextNode(ResourceStrings.GetString(14679), null);
				reference.Children.Add(new TextNode(ResourceStrings.GetString(14524), part));
				expression.Children.Add(reference);
			}
			else
				expression.Children.Add(new TextNode(TextName, part));
			return expression;
		}

		private static TextNode Primary(string kind, string content)
		{
			TextNode primary = new TextNode(ResourceStrings.GetString(15079), null);
			primary.Children.Add(new TextNode(kind, content));
			return primary;
		}

		private static bool IsName(string part)
		{
			if (part.Length == 0 || !(char.IsLetter(part[0]) || part[0] == '_'))
				return false;
			foreach (char c in part)
				if (!(char.IsLetterOrDigit(c) || c == '_'))
					return false;
			return true;
		}

		/// <summary>Splits at the commas outside parentheses and quotes.</summary>
		private static List<string> Split(string text)
		{
			List<string> parts = new List<string>();
			StringBuilder current = new StringBuilder();
			int depth = 0;
			bool quoted = false;
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (c == '"')
					quoted = !quoted;
				else if (!quoted && c == '(')
					depth++;
				else if (!quoted && c == ')' && --depth < 0)
					throw new ParserException(new ParseFailure(i, text));
				if (c == ',' && depth == 0 && !quoted)
				{
					parts.Add(current.ToString());
					current.Clear();
				}
				else
					current.Append(c);
			}
			if (depth != 0 || quoted)
				throw new ParserException(new ParseFailure(text.Length, text));
			parts.Add(current.ToString());
			return parts;
		}
	}
}
