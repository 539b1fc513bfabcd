namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// A cell placed in a container cell: its content at a left and top (twips) in the container.
    /// </summary>
    internal sealed class PlacedCell : LayoutCell
    {
        public PlacedCell(int left, int top, LayoutCell content)
            : base(content?.Item, left, top, content?.Width ?? 0, content?.Height ?? 0, content?.Cells)
        {
            Content = content;
        }

        public LayoutCell Content { get; }

        public override LayoutCell Body => Content;
    }
}
