using System;
using System.Linq;
using System.Reflection;
using System.Resources;

namespace GrapeCity.ActiveReports.Tools
{
	/// <summary>
	/// Points the strongly typed resource classes of the library at the resources embedded with them.
	/// </summary>
	public static class EmbeddedResourceManager
	{
		/// <summary>
		/// Gives the resource class (a class with a static ResourceManager field "resourceMan") the manager of the
		/// resources embedded in its assembly under its full name. A class that has one, or whose resources are not
		/// embedded, is left as it is.
		/// </summary>
		public static void InjectTo(Type resourcesType)
		{
			var field = resourcesType.GetField("resourceMan", BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public);
			if (field == null || field.GetValue(null) != null)
				return;
			var assembly = resourcesType.Assembly;
			if (assembly.GetManifestResourceNames().Contains(resourcesType.FullName + ".resources"))
				field.SetValue(null, new ResourceManager(resourcesType.FullName, assembly));
		}
	}
}
