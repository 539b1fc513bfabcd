namespace GrapeCity.ActiveReports.Configuration
{
	/// <summary>
	/// A setting of a rendering extension given in the configuration: its name, value and type.
	/// </summary>
	public sealed class PropertyElement
	{
		public PropertyElement(string name, string value, string type)
		{
			Name = name;
			Value = value;
			Type = type;
		}

		public string Name { get; }

		public string Value { get; }

		public string Type { get; }
	}
}
