namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// What a layout engine tells its caller while it works: the tree built so far.
    /// </summary>
    public sealed class LayoutState
    {
        public LayoutState(ILayoutTree layoutTree)
        {
            LayoutTree = layoutTree;
        }

        public ILayoutTree LayoutTree { get; }
    }
}
