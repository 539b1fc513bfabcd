namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A image element, named by the key it was made for.
	/// </summary>
	internal sealed class ImageElement : Element
	{
		internal ImageElement(string name) : base(name)
		{
		}
	}
}
