using System.Drawing;

namespace GrapeCity.ActiveReports.Drawing.Gdi
{
	/// <summary>
	/// Extends <see cref="FontInfo"/>.
	/// </summary>
	public static class FontInfoExtensions
	{
		/// <summary>
		/// Converts a <see cref="FontInfo"/> into a <see cref="System.Drawing.Font"/>.
		/// </summary>
		/// <param name="fontInfo">The <see cref="FontInfo"/> to convert.</param>
		/// <returns>
		/// A <see cref="System.Drawing.Font"/> with the same family, size, weight,
		/// style and decoration as the <see cref="FontInfo"/>.
		/// </returns>
		public static System.Drawing.Font ToNative(this FontInfo fontInfo)
		{
			// The style is adjusted to what the family offers before the font is built, so a bold
			// request on a family without bold gives a usable font instead of a failed one.
			return new System.Drawing.Font(fontInfo.Family, fontInfo.Size, DegenerateStyle(fontInfo.Family, fontInfo.Style, fontInfo.Weight, fontInfo.Decoration));
		}

		private static System.Drawing.FontStyle DegenerateStyle(string familyName, Drawing.FontStyle style, Drawing.FontWeight weight, FontDecoration decoration)
		{
			System.Drawing.FontStyle nativeStyle = System.Drawing.FontStyle.Regular;

			// Any weight from SemiBold up maps to Bold, since the native style has only one bold
			// level.
			if (weight >= FontWeight.SemiBold)
			{
				nativeStyle |= System.Drawing.FontStyle.Bold;
			}
			if ((decoration & FontDecoration.Underline) != 0)
			{
				nativeStyle |= System.Drawing.FontStyle.Underline;
			}
			if ((decoration & FontDecoration.StrikeThrough) != 0)
			{
				nativeStyle |= System.Drawing.FontStyle.Strikeout;
			}
			// Only Italic sets the native italic flag; any other style value stays upright.
			if (style == Drawing.FontStyle.Italic)
			{
				nativeStyle |= System.Drawing.FontStyle.Italic;
			}
			return ValidateStyle(familyName, nativeStyle);
		}

		/// <summary>
		/// Degenerates the style of a <see cref="FontInfo"/>
		/// to fit the available styles for the specified font name.
		/// <remarks>For example, if a font with style Bold is required
		/// but such style is not available for that font,
		/// this internal method sets the style to Regular.
		/// </remarks>
		/// </summary>
		/// <param name="fontName"></param>
		/// <param name="fontStyle"></param>
		/// <returns>The degenerated FontStyle.</returns>
		public static System.Drawing.FontStyle ValidateStyle(string fontName, System.Drawing.FontStyle fontStyle)
		{
			System.Drawing.FontFamily family;
			try
			{
				family = new System.Drawing.FontFamily(fontName);
			}
			catch (System.ArgumentException)
			{
				// When the family cannot be created, the style is returned unchanged and the
				// caller handles the unknown name.
				return fontStyle;
			}
			if (!family.IsStyleAvailable(fontStyle))
			{
				bool isUnderlined = ((fontStyle & System.Drawing.FontStyle.Underline) != 0);
				bool isStriked = ((fontStyle & System.Drawing.FontStyle.Strikeout) != 0);
				// Fallback order is Regular, Bold, Italic, then Bold Italic; if none is available
				// the requested style is kept as it is.
				if (family.IsStyleAvailable(System.Drawing.FontStyle.Regular))
				{
					fontStyle = System.Drawing.FontStyle.Regular;
				}
				else if (family.IsStyleAvailable(System.Drawing.FontStyle.Bold))
				{
					fontStyle = System.Drawing.FontStyle.Bold;
				}
				else if (family.IsStyleAvailable(System.Drawing.FontStyle.Italic))
				{
					fontStyle = System.Drawing.FontStyle.Italic;
				}
				else if (family.IsStyleAvailable(System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic))
				{
					fontStyle = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
				}
				// Underline and strikeout are put back after the fallback, so decoration survives
				// a changed weight or slant.
				if (isUnderlined)
				{
					fontStyle |= System.Drawing.FontStyle.Underline;
				}
				if (isStriked)
				{
					fontStyle |= System.Drawing.FontStyle.Strikeout;
				}
			}
			return fontStyle;
		}
	}
}
