namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// The mouse button of a click on a report item.
    /// </summary>
    public enum MouseButton
    {
        Left,
        Right,
        Middle
    }
}
