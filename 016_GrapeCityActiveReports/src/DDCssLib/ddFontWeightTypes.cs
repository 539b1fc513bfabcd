namespace DDCssLib
{
	/// <summary>
	/// The values of the "font-weight" style property: the keywords, or a numeric weight (100 to 900) as its own value.
	/// </summary>
	internal enum ddFontWeightTypes
	{
		Inherit = 0,
		Normal = 1,
		Bold = 2,
		Bolder = 3,
		Lighter = 4
	}
}
