namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// What a click on a report item changed.
    /// </summary>
    public enum ChangeResult
    {
        None,
        Changed
    }
}
