namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// An empty element made by ElementFactory, known by the key it was made for.
	/// </summary>
	internal abstract class Element
	{
		protected Element(string name)
		{
			Name = name;
		}

		internal string Name { get; }
	}
}
