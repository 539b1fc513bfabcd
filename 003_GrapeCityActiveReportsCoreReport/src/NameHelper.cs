using System.Text;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Makes names that report items and groups may take.
	/// </summary>
	internal static class NameHelper
	{
		/// <summary>
		/// The name with each character that is not a letter, digit or underscore replaced by an underscore, and an
		/// underscore in front when it starts with a digit.
		/// </summary>
		public static string GetValidName(string name)
		{
			if (string.IsNullOrEmpty(name))
				return string.Empty;
			var result = new StringBuilder(name.Length + 1);
			if (char.IsDigit(name[0]))
				result.Append('_');
			foreach (var c in name)
				result.Append(char.IsLetterOrDigit(c) || c == '_' ? c : '_');
			return result.ToString();
		}
	}
}
