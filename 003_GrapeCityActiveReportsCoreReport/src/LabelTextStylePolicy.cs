/*
 * Chooses a data label text color that contrasts with the label's shape fill. The fill color is
 * the solid color or the first stop of a linear or radial gradient. The text color is compared
 * with its RGB inverse by contrast ratio against that fill. A cloned style with the inverted color
 * is returned only when the inverse gives strictly higher contrast. Otherwise, including when
 * either color cannot be resolved, the original textStyle is returned unchanged.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

internal class LabelTextStylePolicy : ITextStylePolicy
{
	public IStyle2 _buildTextStyle(IStyle2 textStyle, IStyle2 shapeStyle)
	{
		var fillColor = GetFillColor(shapeStyle.Fill);
		if (fillColor == null)
			return textStyle;

		// When textFill is null, the default style color is used as the current text color.
		var textColor = ParseColor(textStyle.textFill ?? (ChartColor._defaultStyleColor() as ISolidColor).color);
		if (textColor == null)
			return textStyle;

		// Each RGB channel becomes 255 minus itself and alpha is kept, so (0, 0, 0) becomes (255,
		// 255, 255).
		var inverted = new RgbaColor(255D - textColor.Red, 255D - textColor._green, 255D - textColor.Blue, textColor._alpha);
		var currentContrast = GetContrastRatio(textColor, fillColor);
		var invertedContrast = GetContrastRatio(inverted, fillColor);
		// Ties keep the original style. For black text on a black fill, the current ratio is 1 and
		// the inverted ratio is 21, so the text becomes white.
		if (currentContrast >= invertedContrast)
			return textStyle;

		// The inverted color is written to the clone, not to the textStyle that was passed in.
		var result = ShapeStyleCloner._styleCloneMaker._cloneOf(textStyle);
		result.textFill = inverted._toCss();
		return result;
	}

	/// <summary>
	/// Returns null for any other fill type and for gradients with no stops; an empty linear
	/// gradient falls through to the radial check and also ends in null.
	/// </summary>
	private IRgbColor GetFillColor(IColor fill)
	{
		if (fill is ISolidColor)
			return ColorConverter2.ToRgba(ColorParser._buildNativeColorFromCss((fill as ISolidColor).color));

		if (fill is ILinearGradient)
		{
			var linear = fill as ILinearGradient;
			if (linear.colorStops.Count > 0)
				return ColorConverter2.ToRgba(ColorParser._buildNativeColorFromCss(linear.colorStops[0].color));
		}

		if (!(fill is IRadialGradient))
			return null;

		var radial = fill as IRadialGradient;
		if (radial.colorStops.Count <= 0)
			return null;
		return ColorConverter2.ToRgba(ColorParser._buildNativeColorFromCss(radial.colorStops[0].color));
	}

	private IRgbColor ParseColor(string css)
	{
		var color = ColorParser._buildNativeColorFromCss(css);
		if (color == null)
			return null;
		return ColorConverter2.ToRgba(color);
	}

	private double GetContrastRatio(IRgbColor first, IRgbColor second)
	{
		var firstLuminance = GetRelativeLuminance(first.Red, first._green, first.Blue);
		var secondLuminance = GetRelativeLuminance(second.Red, second._green, second.Blue);
		var lighter = Math.Max(firstLuminance, secondLuminance);
		var darker = Math.Min(firstLuminance, secondLuminance);
		// Luminance lies between 0 and 1, so the ratio ranges from 1 for equal colors to 21, which
		// is 1.05 / 0.05, for black against white.
		return (lighter + 0.05D) / (darker + 0.05D);
	}

	private double GetRelativeLuminance(double red, double green, double blue)
	{
		return 0.2126D * LinearizeChannel(red) + 0.7152D * LinearizeChannel(green) + 0.0722D * LinearizeChannel(blue);
	}

	private double LinearizeChannel(double value)
	{
		// Channels arrive on a 0–255 scale and are normalized to 0–1 before the piecewise curve is
		// applied.
		value /= 255D;
		if (value <= 0.03928D)
		{
			return value / 12.92D;
		}

		return Math.Pow((value + 0.055D) / 1.055D, 2.4D);
	}
}
}
