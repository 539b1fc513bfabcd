namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A number element, named by the key it was made for.
	/// </summary>
	internal sealed class NumberElement : Element
	{
		internal NumberElement(string name) : base(name)
		{
		}
	}
}
