namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A text element, named by the key it was made for.
	/// </summary>
	internal sealed class TextElement : Element
	{
		internal TextElement(string name) : base(name)
		{
		}
	}
}
