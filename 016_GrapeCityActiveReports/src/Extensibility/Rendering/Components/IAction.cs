namespace GrapeCity.ActiveReports.Extensibility.Rendering.Components
{
    /// <summary>
    /// What happens when an item is clicked in the output.
    /// </summary>
    public interface IAction
    {
        ActionType ActionType { get; }

        string HyperLink { get; }
    }
}
