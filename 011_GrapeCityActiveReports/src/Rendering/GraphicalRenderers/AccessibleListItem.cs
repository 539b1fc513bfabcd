namespace GrapeCity.ActiveReports.Rendering.GraphicalRenderers
{
    /// <summary>
    /// The structure element of an item of a list.
    /// </summary>
    internal sealed class AccessibleListItem
    {
    }
}
