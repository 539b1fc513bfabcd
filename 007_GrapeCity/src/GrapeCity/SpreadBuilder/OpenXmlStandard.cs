namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Conformance class of an xlsx file.
	/// </summary>
	public enum OpenXmlStandard
	{
		Iso29500Transitional = 0,
		Iso29500Strict = 1
	}
}
