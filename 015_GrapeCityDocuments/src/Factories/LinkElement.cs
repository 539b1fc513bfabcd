namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A link element, named by the key it was made for.
	/// </summary>
	internal sealed class LinkElement : Element
	{
		internal LinkElement(string name) : base(name)
		{
		}
	}
}
