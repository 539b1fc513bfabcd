namespace GrapeCity.ActiveReports
{
    /// <summary>
    /// The orientation of the paper a report page is printed on.
    /// </summary>
    public enum PaperOrientation
    {
        Portrait,
        Landscape
    }
}
