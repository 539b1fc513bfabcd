namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A list element, named by the key it was made for.
	/// </summary>
	internal sealed class ListElement : Element
	{
		internal ListElement(string name) : base(name)
		{
		}
	}
}
