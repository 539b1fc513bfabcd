namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// The Windows Forms services of the designer.
    /// </summary>
    internal interface IWinFormsService
    {
        /// <summary>Lets the window messages waiting be handled.</summary>
        void DoEvents();
    }
}
