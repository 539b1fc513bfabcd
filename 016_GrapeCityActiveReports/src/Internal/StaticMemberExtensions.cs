using System;
using System.Reflection;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Reads public static members by name, such as the "Instance" of a singleton.
	/// </summary>
	internal static class StaticMemberExtensions
	{
		/// <summary>
		/// Gets the value of the public static field or property, or null when the type has none of that name or its value is no <typeparamref name="T"/>.
		/// </summary>
		public static T GetStaticVal<T>(this Type type, string name) where T : class
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy;
			var field = type.GetField(name, flags);
			if (field != null)
				return field.GetValue(null) as T;
			return type.GetProperty(name, flags)?.GetValue(null) as T;
		}
	}
}
