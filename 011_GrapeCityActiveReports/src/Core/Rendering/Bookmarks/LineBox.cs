/*
 * Lays out one line of inline boxes. The constructor fixes the line's starting area and baseline.
 * AddBox is then called once per box, in order: it splits a box that overflows the remaining
 * width, hands leftovers back for the next line, and places each accepted box after the earlier
 * ones and against the shared line baseline. ComputeBoxTop and ComputeVerticalAlignShift do the
 * vertical placement; they may grow the line area, push earlier boxes down and record subscript
 * and superscript shifts. Measure, reached again through Remeasure during pagination, uses those
 * shifts to enlarge the area and reposition boxes, and the static helpers turn CSS line-height and
 * font-size into lengths.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.FormattedText.Layout.Boxes;
using GrapeCity.ActiveReports.FormattedText.SharpVectors.Dom.Css;
using GrapeCity.ActiveReports.Rendering.RenderingTree.Components.FormattedText;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Provides a line box 
    /// </summary>
    internal class LineBox : Box
    {
        /// <summary>
        /// Current line rectangle. Its height and location change as boxes are added, during
        /// Measure and through SetAreaLocation and SetWidth, and Size reports its size.
        /// </summary>
        private RectangleF _area;
        private float _verticalOffset;
        /// <summary>
        /// Distance from the top of the original area to the line baseline; each inline box is
        /// aligned so that its own baseline lands here.
        /// </summary>
        private float _topBaseline;
        /// <summary>
        /// The area as passed to the constructor, never reassigned afterwards; it is the reference
        /// top and height for alignment and for subscript and superscript resizing.
        /// </summary>
        private RectangleF _originalArea;
        private bool _supScript;
        /// <summary>
        /// Largest absolute sub and super shifts recorded by ComputeBoxTop; Measure adds them to
        /// the line height.
        /// </summary>
        private float _subShift;
        private float _supShift;
        private bool _subScript;
        private IList<Box> _boxes = new List<Box>();

        public LineBox(RectangleF area, BoxContainer container, Box firstBox, LayoutContext context)
        : base(null, container, BoxType.Inline, context)
        {
            _area = area;
            _originalArea = area;

            // calculate the baseline for the first sub-box
            if (firstBox.Baseline > 0)
            {
                _topBaseline = firstBox.Baseline;
            }
            else
            {
                // get the resources such as fonts and metrics
                var style = firstBox.ComputedStyle();
                var fontInfo = context.Resources.GetFontForStyle(style, firstBox.Content?.Element, firstBox.CurrentSelectors, context.MetricsProvider as IFontNameResolver, context.DefaultFont);
                var metrics = context.MetricsProvider.GetFontMetrics(fontInfo);

                _topBaseline = metrics.BaseLine;
            }

            Baseline = _topBaseline;
        }

        /// <summary>
        /// Attempt to add a subbox in the current line
        /// </summary>
        /// <param name="box"></param>
        /// <returns>a new box if box didn't fit and has to be split or null if the box has been added</returns>
        public Box AddBox(Box box)
        {
            Box cutbox = null;

            bool firstBoxOnLine = _boxes.Count == 0;

            if (firstBoxOnLine)
            {
                // An empty box at the start of a line is dropped: nothing is added and null is
                // returned.
                if (box.IsEmpty(firstBoxOnLine)) return cutbox;
            }

            PseudoSelectors oldedSelectors = box.CurrentSelectors;
            // The line's pseudo-selectors are merged into the box for style lookup. The box's own
            // set is kept so that a returned or split-off box can get it back.
            box.CurrentSelectors |= CurrentSelectors;

            var style = box.ComputedStyle();

            // calculate until where we can put is in the box
            float width = _area.Left;
            foreach (var b in _boxes)
            {
                width += b.Size.Width;
            }

            // use the box height to determine baseline
            var boxSize = box.Size;

            var fontInfo = CurrentContext.Resources.GetFontForStyle(style, box.Content?.Element, box.CurrentSelectors, CurrentContext.MetricsProvider as IFontNameResolver, CurrentContext.DefaultFont);
            Boolean status;

            Box newBox = null;
            // Split receives the remaining width. status reports whether the box was split, cutbox
            // is the part that continues, and newBox, when set, replaces the part that stays on
            // this line.
            cutbox = box.Split(_area.Right - width, fontInfo, firstBoxOnLine, out status, out newBox);

            if (newBox != null)
            {
                box = newBox;
                box.Measure(box.Container.ChildSize);
            }

            if (status)
            {
                if (cutbox != null)
                {
                    cutbox.CurrentSelectors = oldedSelectors;
                    // The part kept on this line is measured again. If its height changed, the
                    // line height and baseline are recomputed below.
                    box.Measure(Container.MaxSize);

                    if (box.IsEmpty(firstBoxOnLine) == false)
                    {
                        if (box.Size.Height != boxSize.Height)
                        {
                            // recalculate the height of a layout box and metrics
                            var height = DetermineLineHeight(style, box.Content.Element, CurrentSelectors);

                            // The line takes the larger of the CSS line-height and the box height.
                            if (height < box.Size.Height)
                                _area.Height = box.Size.Height;
                            else
                                _area.Height = height;

                            // The baseline becomes the font baseline plus half the spare height,
                            // with font size times 20 as the text height. For example, area 400,
                            // size 12 (240) and font baseline 200 give 200 + 80 = 280.
                            _topBaseline = CurrentContext.MetricsProvider.GetFontMetrics(fontInfo).BaseLine;
                            _topBaseline += (_area.Height - (fontInfo.Size * 20f)) / 2f;

                            // the new component's baseline is the line's baseline
                            Baseline = _topBaseline;
                        }
                    }
                }
            }
            else
            {
                // When Split did not split, any remainder it returned is discarded.
                cutbox = null;
            }

            // if his box can not fit we try to move it entirely on the next line

            if (width + box.Size.Width > _area.Right && firstBoxOnLine == false && status == false)
            {
                box.CurrentSelectors = oldedSelectors;
                return box;
            }

            // retrieve the sub component's baseline
            // and layout font metrics
            var baseline = 0f;
            baseline = box.Baseline;

            // A box without its own baseline uses the font's baseline.
            if (baseline == 0)
                baseline = CurrentContext.MetricsProvider.GetFontMetrics(fontInfo).BaseLine;

            // add the box to the lines
            var fontsize = (fontInfo.Size * 20f);

            // in HTML we can super- or sub-script text with vertical-align attribute
            // that's why we have to pass it here
            var vertAlign = style.GetPropertyCssValue("vertical-align");

            // need to process separately "sub" and "super" values
            if (vertAlign != null && (vertAlign is CssLengthValue) == false)
            {
                var valueText = vertAlign.CssText;

                if (valueText == "sub")
                    box.SubScript = true;
                else
                    if (valueText == "super")
                    box.SuperScript = true;
            }


            // This determines vertical position for each inline box
            var y = 0f;
            // Inline boxes are aligned to the line baseline; other box types sit at the top of the
            // original area.
            if (box.BoxType == BoxType.Inline)
            {
                y = ComputeBoxTop(box.Size.Height, baseline, fontsize, style.GetPropertyCssValue("vertical-align"));
            }
            else
            {
                y = (_originalArea.Top);
            }

            var position = style.GetPropertyValue("position");

            // Relative positioning offsets the box from its normal spot by CSS pixel lengths. Only
            // length values are read, and a zero counts as unset.
            if ("relative".Equals(position, StringComparison.InvariantCultureIgnoreCase))
            {
                var top = 0f;
                var bottom = 0f;
                var left = 0f;
                var right = 0f;

                var valueText = style.GetPropertyCssValue("top");

                if ((valueText != null) && (valueText is CssLengthValue))
                {
                    top = ((CssLengthValue)valueText).GetFloatValueInPixels();
                }

                valueText = style.GetPropertyCssValue("bottom");

                if ((valueText != null) && (valueText is CssLengthValue))
                {
                    bottom = ((CssLengthValue)valueText).GetFloatValueInPixels();
                }

                valueText = style.GetPropertyCssValue("left");

                if ((valueText != null) && (valueText is CssLengthValue))
                {
                    left = ((CssLengthValue)valueText).GetFloatValueInPixels();
                }

                valueText = style.GetPropertyCssValue("right");

                if ((valueText != null) && (valueText is CssLengthValue))
                {
                    right = ((CssLengthValue)valueText).GetFloatValueInPixels();
                }

                // left takes precedence over right, and top over bottom. For example, left 10
                // moves the box 10 to the right, while left 0 with right 5 moves it 5 to the left.
                if (left != 0) width += left;
                else
                    width -= right;

                if (top != 0) y += top;
                else
                    y -= bottom;
            }

            box.Location = new PointF(width, y);

            // Later AddBox calls start after this box, because its width now enters the running
            // sum.
            _boxes.Add(box);

            return cutbox;
        }

        /// <summary>
        /// Returns the y position that puts the box's baseline on the line baseline, plus any
        /// vertical-align shift.
        /// </summary>
        internal Single ComputeBoxTop(float atomicInlineHeight, float atomicInlineBaseline, float fontSizeInPoints, CssValue verticalAlign)
        {
            var y = 0f;
            var height = (_area.Height);
            var shift = 0f;

            if (verticalAlign != null)
            {
                if (verticalAlign is CssLengthValue)
                {
                    // A length value shifts the box by that many pixels.
                    shift += (verticalAlign as CssLengthValue).GetFloatValueInPixels();
                }
                else
                {
                    var valueText = verticalAlign.CssText;
                    // Keyword shifts come from ComputeVerticalAlignShift. For sub and super, the
                    // flag and the largest absolute shift are also recorded for Measure.
                    shift = ComputeVerticalAlignShift(valueText, atomicInlineHeight, atomicInlineBaseline, fontSizeInPoints, height);

                    if (valueText == "sub")
                    {
                        HasSubScript = true;
                        SubShift = SubShift < Math.Abs(shift) ? Math.Abs(shift) : SubShift;
                    }
                    else
                        if (valueText == "super")
                    {
                        HasSuperScript = true;
                        SupShift = SupShift < Math.Abs(shift) ? Math.Abs(shift) : SupShift;
                    }

                }
            }

            // Example: top 0, line baseline 240, box baseline 200 and no shift give y = 40.
            // Negative results are clamped to 0.
            y = _originalArea.Top + _topBaseline - atomicInlineBaseline + shift;

            if (y < 0) y = 0;

            //extend line height
            if ((y + atomicInlineHeight) > _area.Bottom && shift == 0)
            {
                var addH = y + atomicInlineHeight - _area.Bottom;
                _area.Height += addH;
                _topBaseline += addH;
                foreach (var box in _boxes)
                {
                    box.Location = new PointF(box.Location.X, (box.Location.Y + addH));
                }
            }

            return y;
        }

        /// <summary>
        /// Maps a vertical-align keyword to a y shift, where negative means up. super and sub move
        /// by half the font size (240 gives -120 or 120). middle, top and bottom are measured
        /// against the line baseline and parentHeight; any other keyword, or null, gives 0.
        /// </summary>
        internal Single ComputeVerticalAlignShift(String valueText, Single atomicInlineHeight, Single atomicInlineBaseline, Single fontSizeInPoints, Single parentHeight)
        {
            var value = 0f;

            if (valueText != null)
            {
                switch (valueText)
                {
                    case "super": value = -(fontSizeInPoints / 2.0f); break;
                    case "sub": value = fontSizeInPoints / 2.0f; break;
                    case "middle": value = atomicInlineBaseline - _topBaseline + (parentHeight / 2.0f - fontSizeInPoints / 2.0f); break;
                    case "top": value = atomicInlineBaseline - _topBaseline; break;
                    case "bottom": value = parentHeight - _topBaseline - (atomicInlineHeight - atomicInlineBaseline); break;
                    case "baseline":
                    case "text-top":
                    case "text-bottom":
                        // not implemented
                        break;
                }
            }

            return value;
        }

        #region Properties
        private bool HasSuperScript
        {
            get { return _supScript; }
            set { _supScript = value; }
        }

        private bool HasSubScript
        {
            get { return _subScript; }
            set { _subScript = value; }
        }

        public Single SubShift
        {
            get { return _subShift; }
            private set { _subShift = value; }
        }

        public Single SupShift
        {
            get { return _supShift; }
            private set { _supShift = value; }
        }

        public IList<Box> Boxes
        {
            get { return _boxes; }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Draws the child boxes in placement order; the line draws nothing of its own.
        /// </summary>
        public override void Draw(GraphicsRenderContext context, RenderContent content)
        {
            foreach (var subBox in Boxes)
            {
                subBox.Draw(context, content);
            }
        }

        public override void FillInteractivityMap(IHasActionsMap hasActionsMap, ILayoutArea area, PointF offset)
        {
            // The line's own entries come first, then each child's, using the same offset.
            base.FillInteractivityMap(hasActionsMap, area, offset);
            foreach (var subBox in Boxes)
            {
                subBox.FillInteractivityMap(hasActionsMap, area, offset);
            }
        }
        /// <summary>
        /// The line's size is its area's size, which can differ from the child-based size that
        /// Measure returns.
        /// </summary>
        public override SizeF Size
        {
            get { return _area.Size; ; }
        }

        #region Add for Pagination
        internal void SetAreaLocation(PointF pt)
        {
            _area.Location = pt;
        }
        internal void Remeasure()
        {
            // Runs Measure for its effects on the area and the child positions; the returned size
            // is not used.
            Measure(this.Size);
        }
        /// <summary>
        /// When a subscript or superscript is present, sizes the area from the original one plus
        /// the recorded shifts and repositions the boxes. It returns the sum of child widths and
        /// the tallest child height. Example with superscripts only: original height 300 and
        /// SupShift 120 give a 420-high area, with plain boxes at top + 120 and superscripts at the
        /// original top.
        /// </summary>
        protected override SizeF Measure(SizeF maxSize)
        {
            float x = 0;
            if (this.HasSuperScript || this.HasSubScript)
            {
                float height = _originalArea.Height;
                float top = _originalArea.Location.Y;
                foreach (var item in this.Boxes)
                {
                    if (item.SubScript)
                    {
                        // A subscript counts only when it is offset from the area top. With
                        // subscripts alone, the height grows by the distance between its bottom
                        // and the original bottom; with both kinds, it is the original height plus
                        // both shifts.
                        if (item.Location.Y - _area.Location.Y != 0)
                        {
                            top = Math.Min(top, _originalArea.Location.Y);
                            if (this.HasSubScript && !this.HasSuperScript)
                            {
                                height = Math.Max(height, Math.Abs((_originalArea.Location.Y + _originalArea.Height) - (item.Location.Y + item.Size.Height)) + _originalArea.Height);
                            }
                            else if (this.HasSuperScript && this.HasSubScript)
                            {
                                height = _originalArea.Height + this.SupShift + this.SubShift;
                            }
                        }
                    }
                    else if (item.SuperScript && !item.IsOutOfFlow)
                    {
                        // An in-flow superscript offset from the area top raises the height by
                        // SupShift.
                        if (_area.Location.Y - item.Location.Y != 0)
                        {
                            top = _originalArea.Location.Y;
                            if (this.HasSuperScript && !this.HasSubScript)
                            {
                                height = Math.Max(height, _originalArea.Height + SupShift);
                            }
                            else if (this.HasSuperScript && this.HasSubScript)
                            {
                                height = Math.Max(height, _area.Height + SupShift);
                            }
                        }
                    }
                    else if (!item.SuperScript)
                    {
                        if (this.HasSuperScript)
                        {
                            if (_area.Location.Y - item.Location.Y == 0)
                            {
                                height = Math.Max(height, _originalArea.Height + SupShift);
                            }
                        }
                    }
                }
                // The area is rebuilt from the original X and width only when its top moved or it
                // needs more height.
                if (top != _area.Top || _area.Height < height)
                    _area = new RectangleF(new PointF(_originalArea.Location.X, top), new SizeF(_originalArea.Width, height));
                // With superscripts, plain boxes drop below the super band, subscripts sit on the
                // area bottom and superscripts go to the original top.
                if (this.HasSuperScript)
                {
                    foreach (var item in this.Boxes)
                    {
                        if (!item.SuperScript && !item.SubScript)
                            item.Location = new PointF(item.Location.X, _area.Top + SupShift);
                        if (item.SubScript)
                            item.Location = new PointF(item.Location.X, _area.Bottom - item.Size.Height);
                        if (item.SuperScript)
                            item.Location = new PointF(item.Location.X, _originalArea.Location.Y);
                    }
                }
            }
            float lineHeight = 0;
            foreach (Box box in Boxes)
            {
                x += box.Size.Width;
                lineHeight = Math.Max(lineHeight, box.Size.Height);
            }

            return new SizeF(x, lineHeight);
        }
        internal void SetWidth(float width)
        {
            _area.Width = width;
        }

        #endregion Add for pagination

        /// <summary>
        /// Gets or sets the linebox's location
        /// </summary>
        public override PointF Location
        {
            get
            {
                return _area.Location;
            }

            // The getter reports the area's origin while the setter stores into the base box;
            // SetAreaLocation is what moves the value read here.
            set
            {
                base.Location = value;
            }
        }
        #endregion

        #region property for pagination
        internal float VerticalOffset
        {
            get
            {
                return _verticalOffset;
            }

            set
            {
                _verticalOffset = value;
            }
        }

        #endregion property for pagination

        #region Overrides for pagination
        /// <summary>
        /// The result is decided by the first child alone; an empty line returns false.
        /// </summary>
        public override bool ForceToSplit(float maxHeight)
        {
            foreach (Box box in Boxes)
            {
                return box.ForceToSplit(maxHeight);
            }
            return false;
        }
        #endregion pagination

        #region Utility methods

        /// <summary>
        /// Returns CSS line-height times the element font size, converted from pixels to twips
        /// (1440 / 96 = 15). normal means 1.1, percentages are divided by 100, numbers are used as
        /// they are, and anything else is read as ems. Example: a 16px font with normal gives 1.1 *
        /// 16 * 15 = 264.
        /// </summary>
        public static float DetermineLineHeight(CssStyle style, XmlNode node, PseudoSelectors selectors)
        {
            var v = 0f;

            var cssvalue = style.GetPropertyCssValue("line-height");

            if (cssvalue.CssText == "normal")
            {
                //1.1EmUnit = Height
                v = 1.1f;
            }
            else
            {
                if (((CssPrimitiveValue)cssvalue).PrimitiveType == CssPrimitiveType.Percentage)
                    v = (float)(((CssPrimitiveValue)cssvalue).GetFloatValue(CssPrimitiveType.Percentage) / 100);
                else
                    if (((CssPrimitiveValue)cssvalue).PrimitiveType == CssPrimitiveType.Number)
                    v = (float)((CssPrimitiveValue)cssvalue).GetFloatValue(CssPrimitiveType.Number);
                else
                    v = (float)((CssPrimitiveValue)cssvalue).GetFloatValue(CssPrimitiveType.Ems);
            }


            // Calculate an element's font size
            var fontSize = (ElementFontSize(style, node, selectors) * 1440f / 96f);
            var lineHeight = v * fontSize;

            return lineHeight;
        }

        /// <summary>
        /// Returns the font size in pixels, starting from 14 when the value is not primitive.
        /// Percentages resolve against the parent's size recursively; for example, parent 20px at
        /// 150% gives 30. Without a font-size in the element's own computed style, the parent size
        /// is used unchanged, and a percentage with no node keeps 14.
        /// </summary>
        public static float ElementFontSize(CssStyle style, XmlNode node, PseudoSelectors selectors)
        {
            var fontSize = 0f;
            fontSize = 14;
            var cssvalue = style.GetPropertyCssValue("font-size");

            if (cssvalue is CssPrimitiveValue)
            {
                if (((CssPrimitiveValue)cssvalue).PrimitiveType == CssPrimitiveType.Percentage)
                {
                    if (node != null)
                    {
                        var contentAttributeValue = StyleResolver.DetermineStyledElement(node);

                        var parentNode = contentAttributeValue.ParentNode;
                        var pfontSize = ElementFontSize(StyleResolver.ResolveStyle(parentNode, selectors, false), parentNode, selectors);

                        var multiplier = 1.0f;
                        var styleDeclaration = contentAttributeValue.GetComputedStyle(selectors);
                        if (styleDeclaration.ContainsProperty("font-size") == true)
                            multiplier = (Single)(((CssPrimitiveValue)cssvalue).GetFloatValue(CssPrimitiveType.Percentage) / 100);

                        fontSize = pfontSize * multiplier;
                    }
                }
                else
                {
                    fontSize = (float)((double)((CssPrimitiveValue)cssvalue).GetFloatValue(CssPrimitiveType.Px));
                }
            }

            return fontSize;
        }

        #endregion Utility methods
    }
}
