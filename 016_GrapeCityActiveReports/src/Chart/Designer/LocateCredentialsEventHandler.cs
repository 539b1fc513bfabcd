namespace GrapeCity.ActiveReports.Chart.Designer
{
    /// <summary>
    /// Asked for the user name and password of a data source that a report or its chart reads.
    /// </summary>
    public delegate void LocateCredentialsEventHandler(object sender, LocateCredentialsEventArgs args);
}
