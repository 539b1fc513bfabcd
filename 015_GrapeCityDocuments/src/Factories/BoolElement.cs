namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// A bool element, named by the key it was made for.
	/// </summary>
	internal sealed class BoolElement : Element
	{
		internal BoolElement(string name) : base(name)
		{
		}
	}
}
