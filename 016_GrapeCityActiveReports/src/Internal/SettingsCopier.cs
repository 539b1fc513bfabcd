using System.Collections.Generic;
using System.Collections.Specialized;

namespace GrapeCity.ActiveReports.Internal
{
	internal static class SettingsCopier
	{
		/// <summary>
		/// Copies every name and value of the collection into the settings, replacing a setting of the same name.
		/// </summary>
		public static void SetFrom(IDictionary<string, string> settings, NameValueCollection values)
		{
			foreach (string name in values)
				settings[name] = values[name];
		}
	}
}
