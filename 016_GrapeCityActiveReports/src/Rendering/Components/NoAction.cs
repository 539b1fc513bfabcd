using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// The action of an item that does nothing when clicked.
    /// </summary>
    public sealed class NoAction : IAction
    {
        public static readonly NoAction Instance = new NoAction();

        private NoAction()
        {
        }

        public ActionType ActionType => ActionType.None;

        public string HyperLink => null;
    }
}
