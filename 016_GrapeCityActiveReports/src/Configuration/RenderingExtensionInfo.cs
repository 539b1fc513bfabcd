using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Configuration
{
	/// <summary>
	/// A rendering extension named in the configuration: its type, name and settings.
	/// </summary>
	public sealed class RenderingExtensionInfo
	{
		public RenderingExtensionInfo(string assemblyName, string typeName, string name, IEnumerable<PropertyElement> settings)
		{
			AssemblyName = assemblyName;
			TypeName = typeName;
			Name = name;
			Settings = settings;
		}

		public string AssemblyName { get; }

		public string TypeName { get; }

		public string Name { get; }

		public IEnumerable<PropertyElement> Settings { get; }
	}
}
