/*
 * Lays out and draws a list item as a block box with a marker. The constructor reserves marker
 * indent on the start side according to direction. EnsureMarker must run before any marker exists:
 * it creates the marker once from list-style-type and refreshes list-style-position on each call.
 * RequestLineBox then places an inside marker at the start of the item's first line, while Measure
 * positions an outside marker against the first line's baseline and Draw paints it relative to the
 * item; the static helpers supply the ordinal and list size used for numbered markers.
 */
using System;
using System.Drawing;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.FormattedText;
using GrapeCity.ActiveReports.FormattedText.Layout.Boxes;
using GrapeCity.ActiveReports.Rendering.GraphicalRenderers;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// Handles layout and rendering of "li" element
    /// </summary>
    internal sealed class ListItemContainerBox : BlockBox
    {
        #region Fields

        // a conversion rate between pixel and LengthUnit.Twip
        private const float TwipsPerPx = 15;

        // set for a right-to-left item whose container has the default list padding;
        //	then an extra indent is moved from the left side to the marker side.
        readonly bool _addIndentForListStyle;

        /// <summary>
        /// Decide if the marker is showing inside the padding box of this list item or not
        /// </summary>
        bool _listStyleTypeInside; // = false

        // Use this property when need to access this item's marker box 
        //	but don't need to force its creation
        ListMarkerBox _coreListMarkerLayoutBox; // = null
        #endregion

        #region Constructor
        public ListItemContainerBox(StyledElement element, BoxContainer container, LayoutContext context)
            : base(element, container, BoxType.Block, context)
        {
            var style = ComputedStyle();

            // The indent is a third of the font size, scaled by 15; for example, a size of 12
            // gives 12 / 3 * 15 = 60.
            var size = CurrentContext.Resources.GetFontForStyle(style, Content.Element, CurrentSelectors, CurrentContext.MetricsProvider as IFontNameResolver, CurrentContext.DefaultFont).Size / 3f * TwipsPerPx;


            var direction = style.GetPropertyValue("direction");
            // Anything other than rtl, including a missing value, counts as left to right.
            IsLeftToRight = !"rtl".Equals(direction, StringComparison.InvariantCultureIgnoreCase);

            if (IsLeftToRight)
            {
                // do not reset the indent, wich could be already modified by the CSS
                BoxModel.Margins[3] += size;
            }
            else
            {
                // do not reset the indent, wich could be already modified by the CSS
                BoxModel.Margins[1] += size;

                var containerStyle = ((BlockBox)Container).ComputedStyle();
                // With a container padding of 40px left and 0 right, 600 twips (40px * 15) of
                // indent move from the index-3 margin to the index-1 margin, and Measure later
                // pulls the marker back by the same 600.
                if (containerStyle.GetPropertyValue("padding-left") == "40px"
                    && containerStyle.GetPropertyValue("padding-right") == "0")
                {
                    _addIndentForListStyle = true;

                    BoxModel.Margins[3] -= 600f;
                    BoxModel.Margins[1] += 600f;
                }
            }
            // The static size is set after the margins change so that it includes the added
            // indent.
            StaticSize.Set(BlockBox.GetStaticWidth(BoxModel), BlockBox.GetStaticHeight(BoxModel));
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Adds the inside marker to the first line of the list item.
        /// </summary>
        public override LineBox RequestLineBox(Box box)
        {
            // Computed before the base call, so it reflects whether any line existed before this
            // request.
            bool firstBoxOnPage = Lines.Count == 0;

            LineBox line = base.RequestLineBox(box);
            if (firstBoxOnPage)
            {
                // Only an inside marker joins the line; an outside marker is placed in Measure and
                // drawn separately. The AddBox result is ignored.
                if (_coreListMarkerLayoutBox != null && _listStyleTypeInside)
                {
                    line.AddBox(_coreListMarkerLayoutBox);

                }
            }
            return line;
        }
        protected override SizeF Measure(SizeF maxSize)
        {
            // The marker is measured before the content, and the item is made at least as tall as
            // the marker.
            var markerSize = SizeF.Empty;
            if (_coreListMarkerLayoutBox != null)
                markerSize = _coreListMarkerLayoutBox.Measure(maxSize);

            var s = base.Measure(maxSize);
            if (_coreListMarkerLayoutBox != null)
            {
                s.Height = Math.Max(s.Height, markerSize.Height);
                if (_listStyleTypeInside == false)
                {
                    PointF ptMarker = PointF.Empty;
                    var markerBaseline = _coreListMarkerLayoutBox.Baseline;
                    if (markerBaseline != 0)
                    {
                        if (Lines.Count > 0)
                        {
                            // The outside marker's top is set so that its baseline meets the first
                            // line's baseline. For example, line baseline 200 and marker baseline
                            // 260 give -60.
                            ptMarker.Y = Lines[0].Baseline - markerBaseline;

                            // If we don't do that all the content does down when we add the marker.
                            if (ptMarker.Y < 0)
                            {
                                // Rather than placing the marker above the item, every line and
                                // box moves down by the difference (60 in the example), and the
                                // marker sits at 0.
                                foreach (var line in Lines)
                                {
                                    foreach (var box in line.Boxes)
                                    {
                                        box.Location = new PointF(box.Location.X,
                                            box.Location.Y - ptMarker.Y);
                                        box.Baseline -= ptMarker.Y;
                                    }
                                    line.SetAreaLocation(new PointF(line.Location.X, line.Location.Y - ptMarker.Y));
                                    line.Baseline -= ptMarker.Y;
                                }
                                ptMarker.Y = 0;
                            }
                        }
                    }
                    else
                    {
                        // A marker without a baseline is offset by the gap between its measured
                        // height and its image height.
                        ptMarker.Y = markerSize.Height - _coreListMarkerLayoutBox.GetImageSize().Height;
                    }

                    if (IsLeftToRight == false)
                    {
                        // Right to left puts the marker at the item's right edge, less the
                        // 600-twip indent moved in the constructor.
                        ptMarker.X = s.Width;
                        if (_addIndentForListStyle)
                        {
                            ptMarker.X -= 600f;
                        }
                    }

                    _coreListMarkerLayoutBox.Location = ptMarker;
                    // The header and direction flags are copied to the marker on each measure.
                    _coreListMarkerLayoutBox.IsHeader = IsHeader;
                    _coreListMarkerLayoutBox.IsLeftToRight = IsLeftToRight;
                }
            }

            return s;
        }
        #endregion

        #region AddedProperties

        internal ListMarkerBox Marker
        {
            get { return _coreListMarkerLayoutBox; }
        }
        #endregion AddedProperties

        #region Added
        /// <summary>
        /// The inside or outside choice is refreshed on every call, but the marker is created only
        /// once. Ordinal types get the item's 1-based index and the list size, None leaves no
        /// marker, and other types get -1 for both.
        /// </summary>
        internal void EnsureMarker()
        {
            var style = ComputedStyle();
            var listStylePosition = style.GetPropertyValue("list-style-position");
            _listStyleTypeInside = "inside".Equals(listStylePosition,
                StringComparison.InvariantCultureIgnoreCase);

            if (_coreListMarkerLayoutBox == null)
            {
                var listStyleType = ListMarkerBox.DetermineListStyleType(style.GetPropertyValue("list-style-type"));
                switch (listStyleType)
                {
                    case ListStyleType.None: return;
                    case ListStyleType.Decimal:
                    case ListStyleType.DecimalLeadingZero:
                    case ListStyleType.UpperLatin:
                    case ListStyleType.LowerLatin:
                    case ListStyleType.LowerGreek:
                    case ListStyleType.Armenian:
                    case ListStyleType.Georgian:
                    case ListStyleType.UpperRoman:
                    case ListStyleType.LowerRoman:
                        _coreListMarkerLayoutBox = new ListMarkerBox(this, listStyleType,
                            GetListItemIndex(Container, this),
                            CountListItems(Container), Content.Element, CurrentContext);
                        return;
                }

                _coreListMarkerLayoutBox = new ListMarkerBox(this, listStyleType, -1, -1, Content.Element, CurrentContext);
            }
        }


        /// <summary>
        /// Draws the list item and, where the item starts, its outside marker.
        /// </summary>
        public override void Draw(GraphicsRenderContext context, RenderContent content)
        {
            // Nothing is drawn when the layout status is Complete or None.
            if (content.CurrentBoxStatus.BoxLayoutStatus == BoxLayoutStatus.Complete || content.CurrentBoxStatus.BoxLayoutStatus == BoxLayoutStatus.None)
                return;

            // On an accessible canvas, the item and its label are wrapped in matching start and
            // end element calls; otherwise those calls are skipped.
            var listItem = context.Canvas as IAccessibleCanvas;
            listItem?.StartElement(new AccessibleListItem());

            base.Draw(context, content);

            // The outside marker is drawn only on the part of the item that shows its first child.
            if ((content.CurrentBoxStatus.DisplayFromChild != -1 || content.CurrentBoxStatus.BoxLayoutStatus == BoxLayoutStatus.All) &&
                SortedChildren.Count > 0 && BoxHelper.IsFirstChildDisplayed(this, content.CurrentBoxStatus))
            {
                // paint list item label
                if (!_listStyleTypeInside && _coreListMarkerLayoutBox != null)
                    DrawListItemLabel(context, content, listItem);
            }

            listItem?.EndElement();
        }

        private void DrawListItemLabel(GraphicsRenderContext context, RenderContent content, IAccessibleCanvas listItem)
        {
            var padding = new RectangleF(Location, Size);
            context.Canvas.PushState();
            // Prepending the translation makes the marker's location relative to the item, and
            // popping the pushed state afterwards leaves later drawing unaffected.
            context.Canvas.Transform = MatrixEx.Translate(context.Canvas.Transform, padding.Location.X, padding.Location.Y, MatrixOrderEx.Prepend);

            listItem?.StartElement(new AccessibleListItemLabel());

            _coreListMarkerLayoutBox.Draw(context, content);

            listItem?.EndElement();

            context.Canvas.PopState();
        }

        internal static int GetListItemIndex(BoxContainer container, ListItemContainerBox item)
        {
            // Counts list-item siblings up to this item, starting at 1; for example, the third
            // item gives 3. An item not found among the children gets the count plus 1.
            int index = 1;
            foreach (Box child in container.Children)
            {
                if (child is ListItemContainerBox)
                {
                    if (child == item)
                        break;
                    index++;
                }
            }
            return index;
        }

        internal static int CountListItems(BoxContainer container)
        {
            // A BlockBox container reports its own ListLineCount; any other container counts its
            // list-item children.
            var block = container as BlockBox;
            if (block != null)
                return block.ListLineCount;

            int count = 0;
            foreach (Box child in container.Children)
            {
                if (child is ListItemContainerBox)
                    count++;
            }
            return count;
        }

        internal static float GetMaxMarkerWidth(BoxContainer container)
        {
            var block = container as BlockBox;
            // Only a BlockBox container supplies a marker width; any other container gives 0.
            if (block != null)
                return block.MaxListMarkerWidth;
            return 0f;
        }
        #endregion Added

    }
}
