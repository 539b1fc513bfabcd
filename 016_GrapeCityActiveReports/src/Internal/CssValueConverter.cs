/*
 * Converts between style enumerations, colors, fonts and CSSValue objects. Enumerations go out
 * through FromEnum, which pairs the number with the keyword text from Keyword, and they come back
 * by casting the CSSValue's integer. Font sizes are brought to points from their unit, so every
 * unit these methods report back is Point. SetFontDelta writes onto a rule only the font
 * properties that changed, or all of them when there is no current font.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Text.RegularExpressions;
using DDCssLib;
using GcCore = GrapeCity.ActiveReports.Document.Drawing;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Turns style values into CSS values and back.
	/// </summary>
	internal static class CssValueConverter
	{
		/// <summary>
		/// The CSS keyword of an enumerated value: the member name in lower case with hyphens between its words
		/// ("line-through"), flags joined by spaces, and the number when no member has it (such as a numeric font weight).
		/// </summary>
		internal static string Keyword(Type type, int value)
		{
			// A value equal to one member gets that member's keyword, even on a flags type.
			if (Enum.IsDefined(type, value))
				return KeywordOf(Enum.GetName(type, value));
			// For a flags type, each nonzero member wholly inside the value adds its word, so
			// Underline | LineThrough gives 'underline line-through'. Bits no member covers add
			// nothing, and when no member matches the result is an empty string.
			if (type.IsDefined(typeof(FlagsAttribute), false) && value != 0)
			{
				var words = new List<string>();
				foreach (int member in Enum.GetValues(type))
				{
					if (member != 0 && (value & member) == member)
						words.Add(KeywordOf(Enum.GetName(type, member)));
				}
				return string.Join(" ", words);
			}
			// Without a member and without flags, the number is written in invariant digits.
			return value.ToString(CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// A hyphen goes wherever a lowercase letter meets an uppercase one, so LineThrough becomes
		/// 'line-through'; a run of capitals is not split, so 'XLarge' becomes 'xlarge'.
		/// </summary>
		private static string KeywordOf(string memberName) =>
			Regex.Replace(memberName, "(?<=[a-z])(?=[A-Z])", "-").ToLowerInvariant();

		private static CSSValue FromEnum<T>(T value) where T : struct
		{
			// Convert.ToInt32 on the boxed enum gives its underlying number, which both the
			// CSSValue and its keyword text carry.
			int number = Convert.ToInt32(value, CultureInfo.InvariantCulture);
			return new CSSValue(number, Keyword(typeof(T), number));
		}

		public static CSSValue CSSValueFromFontStyle(ddFontStyleTypes value) => FromEnum(value);
		public static CSSValue CSSValueFromFontWeight(ddFontWeightTypes value) => FromEnum(value);
		public static CSSValue CSSValueFromFontVertical(ddVerticalFontStyles value) => FromEnum(value);
		public static CSSValue CSSValueFromTextAlign(ddTextAlignTypes value) => FromEnum(value);
		public static CSSValue CSSValueFromTextJustify(ddTextJustifyTypes value) => FromEnum(value);
		public static CSSValue CSSValueFromTextDecoration(ddTextDecorationTypes value) => FromEnum(value);
		public static CSSValue CSSValueFromVerticalAlign(ddVerticalAlignTypes value) => FromEnum(value);
		public static CSSValue CSSValueFromWhiteSpace(ddWhiteSpaceTypes value) => FromEnum(value);
		public static CSSValue CSSValueFromWrapMode(ddWrapModeTypes value) => FromEnum(value);

		public static ddFontStyleTypes FontStyleFromCSSValue(CSSValue value) => (ddFontStyleTypes)value.GetIntValue();
		public static ddFontWeightTypes FontWeightFromCSSValue(CSSValue value) => (ddFontWeightTypes)value.GetIntValue();
		public static ddVerticalFontStyles FontVerticalFromCSSValue(CSSValue value) => (ddVerticalFontStyles)value.GetIntValue();
		public static ddTextAlignTypes TextAlignFromCSSValue(CSSValue value) => (ddTextAlignTypes)value.GetIntValue();
		public static ddTextJustifyTypes TextJustifyFromCSSValue(CSSValue value) => (ddTextJustifyTypes)value.GetIntValue();
		public static ddTextDecorationTypes TextDecorationFromCSSValue(CSSValue value) => (ddTextDecorationTypes)value.GetIntValue();
		public static ddVerticalAlignTypes VerticalAlignFromCSSValue(CSSValue value) => (ddVerticalAlignTypes)value.GetIntValue();
		public static ddWhiteSpaceTypes WhiteSpaceFromCSSValue(CSSValue value) => (ddWhiteSpaceTypes)value.GetIntValue();
		public static ddWrapModeTypes WrapModeFromCSSValue(CSSValue value) => (ddWrapModeTypes)value.GetIntValue();

		public static Color ForeColorFromCSSValue(CSSValue value) => value.GetColorValue();

		/// <summary>
		/// An empty color is transparent.
		/// </summary>
		public static Color BackColorFromCSSValue(CSSValue value)
		{
			var color = value.GetColorValue();
			return color.IsEmpty ? Color.Transparent : color;
		}

		public static string FontFamilyFromCSSValue(CSSValue value) => value.GetStringValue();

		/// <summary>
		/// The font size in points; em and percent sizes are taken relative to the parent rule's size (10pt without one).
		/// </summary>
		public static float FontSizeFromCSSValue(CSSValue value, IStyleSheetRule parent)
		{
			float size = value.GetFloatValue();
			switch (value.Unit)
			{
				// Pixels are taken at 96 to the inch and points at 72, so 16px gives 12pt. An inch
				// is 2.54 cm or 25.4 mm, and a pica is 12 points.
				case eCSSUnit.Pixel: return size * 72f / 96f;
				case eCSSUnit.Inch: return size * 72f;
				case eCSSUnit.Centimeter: return size * 72f / 2.54f;
				case eCSSUnit.Millimeter: return size * 72f / 25.4f;
				case eCSSUnit.Pica: return size * 12f;
				// With a 12pt parent, 1.5em gives 18pt, and 150% gives the same.
				case eCSSUnit.Em: return size * ParentSize(parent);
				case eCSSUnit.Percent: return size * ParentSize(parent) / 100f;
				default: return size;
			}
		}

		/// <summary>
		/// Without a parent rule, the default size text from CSSResources is parsed with the
		/// invariant culture, so the decimal separator does not depend on the machine.
		/// </summary>
		private static float ParentSize(IStyleSheetRule parent) =>
			parent?.FontSize ?? float.Parse(AR.CSS.CSSResources.Default_FontSize, CultureInfo.InvariantCulture);

		/// <summary>
		/// Font sizes are kept in points.
		/// </summary>
		public static eCSSUnit FontUnitFromCSSValue(CSSValue value, IStyleSheetRule parent) => eCSSUnit.Point;

		/// <summary>
		/// No unit mapping is done: each graphics unit converts to Point, and each CSS unit
		/// converts to the Point graphics unit.
		/// </summary>
		public static eCSSUnit GetCssUnit(GcCore.GraphicsUnit unit) => eCSSUnit.Point;

		public static GcCore.GraphicsUnit GetGraphicsUnit(eCSSUnit unit) => GcCore.GraphicsUnit.Point;

		/// <summary>
		/// Sets on the rule the font properties in which <paramref name="value"/> differs from <paramref name="current"/>.
		/// </summary>
		public static void SetFontDelta(CssStyleRule rule, GcCore.Font current, GcCore.Font value)
		{
			// With a null current font every property is written; otherwise only those that
			// differ, so unchanged ones stay unset on the rule.
			if (current == null || current.Name != value.Name)
				rule.FontFamily = value.Name;
			if (current == null || current.Size != value.Size)
				rule.FontSize = value.Size;
			if (current == null || current.Bold != value.Bold)
				rule.FontWeight = value.Bold ? ddFontWeightTypes.Bold : ddFontWeightTypes.Normal;
			if (current == null || current.Italic != value.Italic)
				rule.FontStyle = value.Italic ? ddFontStyleTypes.Italic : ddFontStyleTypes.Normal;
			// Underline and strikeout share one decoration property, so a change in either
			// rewrites both; with neither set, None is written.
			if (current == null || current.Underline != value.Underline || current.Strikeout != value.Strikeout)
			{
				var decoration = (value.Underline ? ddTextDecorationTypes.Underline : 0) | (value.Strikeout ? ddTextDecorationTypes.LineThrough : 0);
				rule.TextDecoration = decoration == 0 ? ddTextDecorationTypes.None : decoration;
			}
			// The charset number is written as invariant text, the plain string form in which
			// CssParser reads Ddo_char_set.
			if (current == null || current.GdiCharSet != value.GdiCharSet)
				rule.DdCharset = value.GdiCharSet.ToString(CultureInfo.InvariantCulture);
			if (current == null || current.GdiVerticalFont != value.GdiVerticalFont)
				rule.DdVerticalFont = value.GdiVerticalFont ? ddVerticalFontStyles.True : ddVerticalFontStyles.False;
		}
	}
}
