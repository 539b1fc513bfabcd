using System.Collections.Generic;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;

namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// A placed rectangle, in twips relative to its parent area (a page section relative to the
    /// page), with the item it shows and its child areas. Items are never split, so each area is
    /// the whole of its item.
    /// </summary>
    internal sealed class LayoutArea : ILayoutArea
    {
        private readonly List<ILayoutArea> _children = new List<ILayoutArea>();

        public LayoutArea(LayoutPage page, LayoutArea parent, IReportItem reportItem, string name, float left, float top, float width, float height)
        {
            Page = page;
            Parent = parent;
            ReportItem = reportItem;
            Name = name;
            Left = left;
            Top = top;
            Width = width;
            Height = height;
            parent?._children.Add(this);
        }

        public float Left { get; }

        public float Top { get; }

        public float Width { get; }

        public float Height { get; }

        public IContentRange ContentRange => null;

        public bool IsFirstHorizontally => true;

        public bool IsLastHorizontally => true;

        public bool IsFirstVertically => true;

        public bool IsLastVertically => true;

        public IReadOnlyList<ILayoutArea> Children => _children;

        public ILayoutPage Page { get; }

        public ILayoutArea Parent { get; }

        public string Name { get; }

        public IReportItem ReportItem { get; }
    }
}
