namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// Whether the output can react to the reader (toggles, drill-down) or is static.
    /// </summary>
    public enum InteractivityType
    {
        Static,
        Interactive
    }
}
