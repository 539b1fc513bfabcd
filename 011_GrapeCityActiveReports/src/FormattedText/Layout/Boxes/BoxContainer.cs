using System.Collections.Generic;
using System.Drawing;

namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// A box holding other boxes: its children, the room it was given and the room it leaves them.
    /// </summary>
    internal abstract class BoxContainer : Box
    {
        protected BoxContainer(StyledElement content, BoxContainer container, BoxType boxType, LayoutContext context)
            : base(content, container, boxType, context)
        {
        }

        public IList<Box> Children { get; } = new List<Box>();

        /// <summary>The room the box was given when last measured.</summary>
        public SizeF MaxSize { get; protected set; }

        /// <summary>The room left to the children.</summary>
        public virtual SizeF ChildSize => MaxSize;
    }
}
