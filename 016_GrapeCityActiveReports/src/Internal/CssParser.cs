/*
 * Parses a declaration block by first splitting it at semicolons outside quotes. Each item is then
 * split at its first colon, and the name is matched to an eCSSProperty. The value is read by its
 * kind: colors through ColorTranslator, font sizes through the Length pattern, family and charset
 * as strings, and keyword properties as flags over the enumeration in KeywordTypes, with
 * CssValueConverter.Keyword giving the flags' text. An item that fails at any step is dropped, and
 * the rest of the block still goes on.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using DDCssLib;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Reads CSS declaration blocks ("font-size: 10pt; color: Red") into a <see cref="CSSDeclaration"/>.
	/// </summary>
	internal sealed class CssParser
	{
		/// <summary>The properties whose values are keywords of an enumeration.</summary>
		private static readonly Dictionary<eCSSProperty, Type> KeywordTypes = new Dictionary<eCSSProperty, Type>
		{
			{ eCSSProperty.Font_style, typeof(ddFontStyleTypes) },
			{ eCSSProperty.Font_weight, typeof(ddFontWeightTypes) },
			{ eCSSProperty.Ddo_font_vertical, typeof(ddVerticalFontStyles) },
			{ eCSSProperty.Text_align, typeof(ddTextAlignTypes) },
			{ eCSSProperty.Text_justify, typeof(ddTextJustifyTypes) },
			{ eCSSProperty.Text_decoration, typeof(ddTextDecorationTypes) },
			{ eCSSProperty.Vertical_align, typeof(ddVerticalAlignTypes) },
			{ eCSSProperty.White_space, typeof(ddWhiteSpaceTypes) },
			{ eCSSProperty.Text_wrap_mode, typeof(ddWrapModeTypes) },
			{ eCSSProperty.Text_shrink_to_fit, typeof(ddShrinkToFitTypes) },
			{ eCSSProperty.Text_enable_kinsoku, typeof(ddKinsokuTypes) },
		};

		/// <summary>
		/// A signed decimal with an optional unit; UnitOf treats a missing unit as points, so '12'
		/// and '12pt' read alike.
		/// </summary>
		private static readonly Regex Length = new Regex(@"^\s*([-+]?\d*\.?\d+)\s*(pt|px|in|cm|mm|pc|%|em)?\s*$", RegexOptions.IgnoreCase);

		/// <summary>
		/// Adds the declarations of the block to <paramref name="declaration"/>; unknown properties and values that
		/// can't be read are skipped.
		/// </summary>
		public void ParseDeclarationBlock(string text, CSSDeclaration declaration)
		{
			if (string.IsNullOrEmpty(text))
				return;
			foreach (var item in SplitDeclarations(text))
			{
				int colon = item.IndexOf(':');
				// No colon, or a colon with no name before it, skips the item; so does the empty
				// item after a trailing ';'.
				if (colon <= 0)
					continue;
				// 'font-size' becomes 'font_size', which the case-blind parse matches to
				// Font_size.
				var name = item.Substring(0, colon).Trim().Replace('-', '_');
				var valueText = item.Substring(colon + 1).Trim();
				// IsDefined rejects numeric names such as '3', which Enum.TryParse would accept as
				// a value.
				if (!Enum.TryParse(name, true, out eCSSProperty property) || !Enum.IsDefined(typeof(eCSSProperty), property))
					continue;
				var value = ParseValue(property, valueText);
				if (value != null)
					declaration.AppendValue(property, value);
			}
		}

		private static IEnumerable<string> SplitDeclarations(string text)
		{
			int start = 0;
			char quote = '\0';
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				// Inside quotes a ';' belongs to the value, so font-family: 'a;b' stays one item.
				if (quote != '\0')
				{
					if (c == quote)
						quote = '\0';
				}
				else if (c == '\'' || c == '"')
					quote = c;
				else if (c == ';')
				{
					yield return text.Substring(start, i - start);
					start = i + 1;
				}
			}
			// The text after the last ';' is always yielded, and it is empty when the block ends
			// with ';'.
			yield return text.Substring(start);
		}

		private static CSSValue ParseValue(eCSSProperty property, string text)
		{
			switch (property)
			{
				case eCSSProperty.Color:
				case eCSSProperty.Background_color:
					Color color;
					try
					{
						// FromHtml throws on text it can't read; catching it drops only this
						// value, not the block.
						color = ColorTranslator.FromHtml(text);
					}
					catch (Exception)
					{
						return null;
					}
					return new CSSValue(eCSSUnit.Color_Hex, color, text);
				case eCSSProperty.Font_size:
					var match = Length.Match(text);
					if (!match.Success)
						return null;
					return new CSSValue(float.Parse(match.Groups[1].Value, CultureInfo.InvariantCulture), UnitOf(match.Groups[2].Value));
				case eCSSProperty.Font_family:
				case eCSSProperty.Ddo_char_set:
					return new CSSValue(text, eCSSUnit.String);
			}
			Type type;
			if (!KeywordTypes.TryGetValue(property, out type))
				return null;
			int number;
			// A plain number is stored as Enumerated without checking it against the members, so
			// font-weight: 700 is kept as 700.
			if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
				return new CSSValue(number, eCSSUnit.Enumerated);
			int flags = 0;
			// Each word must name a member: 'underline line-through' ORs both flags, while one
			// unknown word drops the whole value.
			foreach (var word in text.Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
			{
				var keyword = Keyword(type, word);
				if (keyword == null)
					return null;
				flags |= keyword.Value;
			}
			return new CSSValue(flags, CssValueConverter.Keyword(type, flags));
		}

		/// <summary>
		/// The value of the enumeration member named by the keyword, case and hyphens aside ("line-through" is LineThrough).
		/// </summary>
		private static int? Keyword(Type type, string word)
		{
			var name = word.Replace("-", string.Empty);
			foreach (var member in Enum.GetNames(type))
			{
				if (string.Equals(member, name, StringComparison.OrdinalIgnoreCase))
					return (int)Enum.Parse(type, member);
			}
			return null;
		}

		private static eCSSUnit UnitOf(string suffix)
		{
			switch (suffix.ToLowerInvariant())
			{
				case "px": return eCSSUnit.Pixel;
				case "in": return eCSSUnit.Inch;
				case "cm": return eCSSUnit.Centimeter;
				case "mm": return eCSSUnit.Millimeter;
				case "pc": return eCSSUnit.Pica;
				case "%": return eCSSUnit.Percent;
				case "em": return eCSSUnit.Em;
				default: return eCSSUnit.Point;
			}
		}
	}
}
