using System.Drawing;
using System.Xml;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css;
using GrapeCity.ActiveReports.Rendering.RenderingTree.Components.FormattedText;

namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// A box of laid-out formatted text (HTML): the element it shows, the box it is in, its place in
    /// that box and its size (twips), its baseline. This is the plainest form of the box model the
    /// lines and list items of part 011 are made of (rich text itself is laid out by the stand-in
    /// <see cref="ContainingBlockFactory"/>): boxes are built by their callers, not from HTML.
    /// </summary>
    internal abstract class Box
    {
        private SizeF _size;

        protected Box(StyledElement content, BoxContainer container, BoxType boxType, LayoutContext context)
        {
            Content = content;
            Container = container;
            BoxType = boxType;
            CurrentContext = context;
            IsLeftToRight = true;
        }

        public StyledElement Content { get; }

        public BoxContainer Container { get; }

        public BoxType BoxType { get; }

        public LayoutContext CurrentContext { get; }

        public PseudoSelectors CurrentSelectors { get; set; }

        /// <summary>The distance from the box's top to its baseline; 0 when it has none of its own.</summary>
        public float Baseline { get; set; }

        public virtual PointF Location { get; set; }

        /// <summary>The size the box took when it was last measured.</summary>
        public virtual SizeF Size => _size;

        public bool SubScript { get; set; }

        public bool SuperScript { get; set; }

        /// <summary>Whether the box is taken out of the flow of its line (floated or positioned).</summary>
        public bool IsOutOfFlow { get; set; }

        public bool IsLeftToRight { get; set; }

        /// <summary>Whether the box belongs to a repeated header.</summary>
        public bool IsHeader { get; set; }

        /// <summary>The element whose style the box has: its own, else the nearest of the boxes it is in.</summary>
        public XmlNode StyledNode => Content?.Element ?? Container?.StyledNode;

        public CssStyle ComputedStyle() => StyleResolver.ResolveStyle(StyledNode, CurrentSelectors, true);

        /// <summary>Whether the box shows nothing (and so does not open a line).</summary>
        public virtual bool IsEmpty(bool firstBoxOnLine) => false;

        /// <summary>
        /// Cuts the box to the width left on a line: the part for the next line, or null. A box that
        /// cannot be cut gives null and false.
        /// </summary>
        public virtual Box Split(float availableWidth, FontInfo font, bool firstBoxOnLine, out bool status, out Box newBox)
        {
            status = false;
            newBox = null;
            return null;
        }

        protected abstract SizeF Measure(SizeF maxSize);

        /// <summary>Measures the box in the room given and keeps the size it takes.</summary>
        internal SizeF MeasureBox(SizeF maxSize) => _size = Measure(maxSize);

        public virtual void Draw(GraphicsRenderContext context, RenderContent content)
        {
        }

        /// <summary>Adds the links of the box to the map of the area it is laid out in; a plain box has none.</summary>
        public virtual void FillInteractivityMap(IHasActionsMap hasActionsMap, ILayoutArea area, PointF offset)
        {
        }

        /// <summary>Whether the box must be cut at the height (it does not fit below it whole).</summary>
        public virtual bool ForceToSplit(float maxHeight) => Location.Y + Size.Height > maxHeight;
    }

    /// <summary>
    /// Measuring a box from outside it.
    /// </summary>
    internal static class BoxExtensions
    {
        public static SizeF Measure(this Box box, SizeF maxSize) => box.MeasureBox(maxSize);
    }
}
