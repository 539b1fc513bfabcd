namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A date element, named by the key it was made for.
	/// </summary>
	internal sealed class DateElement : Element
	{
		internal DateElement(string name) : base(name)
		{
		}
	}
}
