namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The dialogs a section report shows to its user.
    /// </summary>
    internal interface IUiService
    {
        /// <summary>Asks for the values of the parameters; false when the user cancelled.</summary>
        bool PromptParameters(SectionReportModel.ParameterCollection parameters);
    }
}
