namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// Names a resource that a report asks for, and of what kind it is.
	/// </summary>
	public struct ResourceInfo
	{
		public ResourceInfo(string name, ResourceType type)
		{
			Name = name;
			Type = type;
		}

		public string Name { get; }

		public ResourceType Type { get; }
	}
}
