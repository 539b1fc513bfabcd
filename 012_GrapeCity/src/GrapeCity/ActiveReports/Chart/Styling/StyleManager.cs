using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Chart.Styling
{
	/// <summary>
	/// Named style templates of chart items, kept per item type (by the type's name) for this
	/// process. Every type has the default template, ItemDefault, which is never removed.
	/// </summary>
	public static class StyleManager
	{
		public const string ItemDefault = "Default";

		private static readonly Dictionary<string, Dictionary<string, object>> styles = new Dictionary<string, Dictionary<string, object>>();

		/// <summary>The template names of the type: ItemDefault first, then the others in the order added.</summary>
		public static string[] GetNames(string typeName)
		{
			lock (styles)
			{
				Dictionary<string, object> named;
				var names = new List<string> { ItemDefault };
				if (styles.TryGetValue(typeName, out named))
					names.AddRange(named.Keys.Where(name => name != ItemDefault));
				return names.ToArray();
			}
		}

		/// <summary>The template of that name, or null.</summary>
		public static object GetValue(Type type, string name)
		{
			lock (styles)
			{
				Dictionary<string, object> named;
				object value;
				return styles.TryGetValue(type.Name, out named) && named.TryGetValue(name, out value) ? value : null;
			}
		}

		public static void SetValue(Type type, string name, object value)
		{
			lock (styles)
			{
				Dictionary<string, object> named;
				if (!styles.TryGetValue(type.Name, out named))
					styles[type.Name] = named = new Dictionary<string, object>();
				named[name] = value;
			}
		}

		public static void RemoveValue(Type type, string name)
		{
			if (name == ItemDefault)
				return;
			lock (styles)
			{
				Dictionary<string, object> named;
				if (styles.TryGetValue(type.Name, out named))
					named.Remove(name);
			}
		}
	}
}
