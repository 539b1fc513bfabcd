/*
 * Declares a style rule's name, CSS text, parent rule and its text and font settings, all readable
 * and writable; Color comes from System.Drawing, while GraphicsUnit is aliased to the report
 * document's own type.
 */
using System.Drawing;
using GraphicsUnit = GrapeCity.ActiveReports.Document.Drawing.GraphicsUnit;

namespace DDCssLib
{
	/// <summary>
	/// A style: its own properties, and those it inherits from its parent rule.
	/// </summary>
	internal interface IStyleSheetRule
	{
		string ClassName { get; set; }
		string CSSText { get; set; }
		IStyleSheetRule ParentStyleSheetRule { get; set; }
		Color ForeColor { get; set; }
		Color BackColor { get; set; }
		string FontFamily { get; set; }
		float FontSize { get; set; }
		/// <summary>
		/// The alias makes this the document's GraphicsUnit, not System.Drawing's type of the same
		/// name.
		/// </summary>
		GraphicsUnit FontUnit { get; set; }
		ddFontStyleTypes FontStyle { get; set; }
		ddFontWeightTypes FontWeight { get; set; }
		ddTextDecorationTypes TextDecoration { get; set; }
		ddTextAlignTypes TextAlign { get; set; }
		ddTextJustifyTypes TextJustify { get; set; }
		ddVerticalAlignTypes VerticalAlign { get; set; }
		ddWhiteSpaceTypes WhiteSpace { get; set; }
		ddWrapModeTypes WrapMode { get; set; }
		ddShrinkToFitTypes ShrinkToFit { get; set; }
		ddKinsokuTypes Kinsoku { get; set; }
		string DdCharset { get; set; }
		ddVerticalFontStyles DdVerticalFont { get; set; }
	}
}
