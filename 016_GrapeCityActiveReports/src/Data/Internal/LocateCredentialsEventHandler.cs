namespace GrapeCity.ActiveReports.Data.Internal
{
    /// <summary>
    /// Asked for the user name and password of a data source's connection.
    /// </summary>
    public delegate void LocateCredentialsEventHandler(object sender, LocateCredentialsEventArgs args);
}
