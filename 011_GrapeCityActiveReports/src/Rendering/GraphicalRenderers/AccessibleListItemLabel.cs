namespace GrapeCity.ActiveReports.Rendering.GraphicalRenderers
{
    /// <summary>
    /// The structure element of the label (bullet or number) of a list item.
    /// </summary>
    internal sealed class AccessibleListItemLabel
    {
    }
}
