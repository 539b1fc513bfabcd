namespace GrapeCity.ActiveReports.Rendering.RenderingTree.Components.FormattedText
{
    /// <summary>
    /// What collects the clickable parts (links) of formatted text laid out in an area.
    /// </summary>
    internal interface IHasActionsMap
    {
    }
}
