namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Stand-in for the Windows Forms services: a report run here has no window whose messages wait, so there is nothing to pump.
    /// </summary>
    internal sealed class WinFormsService : IWinFormsService
    {
        public void DoEvents()
        {
        }
    }
}
