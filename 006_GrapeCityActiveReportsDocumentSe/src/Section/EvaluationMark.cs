namespace GrapeCity.ActiveReports.Document.Section
{
	/// <summary>
	/// The texts of the evaluation mark that <see cref="Page.PutCopyright"/> puts on unlicensed output.
	/// </summary>
	internal static class EvaluationMark
	{
		internal const string Evaluation = "Evaluation version: made with an unlicensed copy of the reporting library.";
		internal const string ProfessionalEditionRequired = "Evaluation: this report uses features of the professional edition.";
	}
}
