namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Stand-in for the parameter dialog of Windows Forms, which this library does not ship: no dialog is
    /// shown, and the parameters keep the values they have (their defaults, or those the caller set).
    /// </summary>
    internal sealed class UiService : IUiService
    {
        public bool PromptParameters(SectionReportModel.ParameterCollection parameters) => true;
    }
}
