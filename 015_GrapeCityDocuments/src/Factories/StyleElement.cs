namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A style element, named by the key it was made for.
	/// </summary>
	internal sealed class StyleElement : Element
	{
		internal StyleElement(string name) : base(name)
		{
		}
	}
}
