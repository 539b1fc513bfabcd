namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// Handles the request of a report document for the data of one of its data sets.
    /// </summary>
    public delegate void LocateDataSourceEventHandler(object sender, LocateDataSourceEventArgs args);
}
