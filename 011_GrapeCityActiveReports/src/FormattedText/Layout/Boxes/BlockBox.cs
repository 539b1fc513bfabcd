using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.Core.Rendering.Bookmarks;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css;

namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// A block: its margins and paddings (from its style, 15 twips to the pixel), then its children
    /// top to bottom: a block child on its own, inline children flowed into lines as wide as the block
    /// leaves them.
    /// </summary>
    internal class BlockBox : BoxContainer
    {
        private const float TwipsPerPx = 15;
        private static readonly string[] Sides = { "top", "right", "bottom", "left" };

        public BlockBox(StyledElement element, BoxContainer container, BoxType boxType, LayoutContext context)
            : base(element, container, boxType, context)
        {
            var style = ComputedStyle();
            for (var i = 0; i < 4; i++)
            {
                BoxModel.Margins[i] = Pixels(style, "margin-" + Sides[i]) * TwipsPerPx;
                BoxModel.Paddings[i] = Pixels(style, "padding-" + Sides[i]) * TwipsPerPx;
            }
            StaticSize.Set(GetStaticWidth(BoxModel), GetStaticHeight(BoxModel));
            _bottom = ContentTop;
        }

        public BoxModel BoxModel { get; } = new BoxModel();

        public StaticSize StaticSize { get; } = new StaticSize();

        public IList<LineBox> Lines { get; } = new List<LineBox>();

        /// <summary>The children in the order they are drawn.</summary>
        public IList<Box> SortedChildren => Children;

        public override SizeF ChildSize => new SizeF(MaxSize.Width - StaticSize.Width, MaxSize.Height - StaticSize.Height);

        /// <summary>The number of list items in the block.</summary>
        public int ListLineCount => Children.OfType<ListItemContainerBox>().Count();

        /// <summary>The width of the widest marker of the block's list items.</summary>
        public float MaxListMarkerWidth => Children.OfType<ListItemContainerBox>().Select(item => item.Marker?.Size.Width ?? 0f).DefaultIfEmpty(0f).Max();

        public static float GetStaticWidth(BoxModel model) => model.Margins[1] + model.Margins[3] + model.Paddings[1] + model.Paddings[3];

        public static float GetStaticHeight(BoxModel model) => model.Margins[0] + model.Margins[2] + model.Paddings[0] + model.Paddings[2];

        private float ContentLeft => BoxModel.Margins[3] + BoxModel.Paddings[3];

        private float ContentTop => BoxModel.Margins[0] + BoxModel.Paddings[0];

        /// <summary>A new line below what is laid out so far, as high as the box's style makes a line, for the box to start it.</summary>
        public virtual LineBox RequestLineBox(Box box)
        {
            if (Lines.Count > 0)
                _bottom = System.Math.Max(_bottom, Lines.Last().Location.Y + Lines.Last().Size.Height);
            var height = LineBox.DetermineLineHeight(box.ComputedStyle(), box.StyledNode, CurrentSelectors);
            var line = new LineBox(new RectangleF(ContentLeft, _bottom, ChildSize.Width, height), this, box, CurrentContext);
            Lines.Add(line);
            return line;
        }

        // Where the next line or block starts.
        private float _bottom;

        protected override SizeF Measure(SizeF maxSize)
        {
            MaxSize = maxSize;
            Lines.Clear();
            _bottom = ContentTop;
            LineBox line = null;
            foreach (var child in Children)
            {
                if (child.BoxType == BoxType.Block)
                {
                    if (line != null)
                        _bottom = System.Math.Max(_bottom, line.Location.Y + line.Size.Height);
                    line = null;
                    child.Location = new PointF(ContentLeft, _bottom);
                    _bottom += child.Measure(ChildSize).Height;
                    continue;
                }
                child.Measure(ChildSize);
                var rest = (line ?? (line = RequestLineBox(child))).AddBox(child);
                while (rest != null)
                {
                    line = RequestLineBox(rest);
                    rest = line.AddBox(rest);
                }
            }
            if (line != null)
                _bottom = System.Math.Max(_bottom, line.Location.Y + line.Size.Height);
            return new SizeF(maxSize.Width, _bottom + BoxModel.Margins[2] + BoxModel.Paddings[2]);
        }

        /// <summary>Draws the lines and the block children, placed at the block's location.</summary>
        public override void Draw(GraphicsRenderContext context, RenderContent content)
        {
            context.Canvas.PushState();
            context.Canvas.Transform = MatrixEx.Translate(context.Canvas.Transform, Location.X, Location.Y, MatrixOrderEx.Prepend);
            foreach (var line in Lines)
                line.Draw(context, content);
            foreach (var child in Children.Where(c => c.BoxType == BoxType.Block))
                child.Draw(context, content);
            context.Canvas.PopState();
        }

        private static float Pixels(CssStyle style, string name) =>
            style.GetPropertyCssValue(name) is CssLengthValue length ? length.GetFloatValueInPixels() : 0f;
    }
}
