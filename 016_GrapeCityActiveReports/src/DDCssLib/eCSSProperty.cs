namespace DDCssLib
{
	/// <summary>
	/// The style properties a style sheet rule holds; the CSS name is the member name in lower case with hyphens for underscores.
	/// </summary>
	internal enum eCSSProperty
	{
		Background_color,
		Color,
		Font_family,
		Font_size,
		Font_style,
		Font_weight,
		Ddo_font_vertical,
		Ddo_char_set,
		Text_align,
		Text_justify,
		Text_decoration,
		Vertical_align,
		White_space,
		Text_shrink_to_fit,
		Text_wrap_mode,
		Text_enable_kinsoku
	}
}
