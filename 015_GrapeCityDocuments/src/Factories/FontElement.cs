namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A font element, named by the key it was made for.
	/// </summary>
	internal sealed class FontElement : Element
	{
		internal FontElement(string name) : base(name)
		{
		}
	}
}
