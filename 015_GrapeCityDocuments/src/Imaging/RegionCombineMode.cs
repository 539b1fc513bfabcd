namespace GrapeCity.Documents.Imaging
{
	/// <summary>
	/// How a shape is combined into a Region.
	/// </summary>
	public enum RegionCombineMode
	{
		Intersect
	}
}
