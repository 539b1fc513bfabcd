namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// A cell with nothing in it; one shared instance.
    /// </summary>
    internal sealed class EmptyLayoutCell : LayoutCell
    {
        public static readonly EmptyLayoutCell Instance = new EmptyLayoutCell();

        private EmptyLayoutCell()
            : base(null, 0, 0, 0, 0)
        {
        }
    }
}
