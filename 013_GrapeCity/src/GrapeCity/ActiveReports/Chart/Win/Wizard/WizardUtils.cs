using GrapeCity.ActiveReports.Chart.Win.Designer;
using VELROVEX.ActiveReports.Chart.Win.Support;

namespace GrapeCity.ActiveReports.Chart.Win.Wizard
{
	/// <summary>Helpers of the wizard pages.</summary>
	internal static class WizardUtils
	{
		/// <summary>A name made of the base and the next free number among the editor's items.</summary>
		public static string CreateNewItemName(string baseName, CollectionEditor editor)
		{
			return ChartUiHelpers.GetNameFromEditor(baseName, editor);
		}
	}
}
