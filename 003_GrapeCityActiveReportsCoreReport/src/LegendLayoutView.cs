/*
 * Sizes a group of legend views and places the group inside a container rectangle. LayoutItems
 * measures the views along the stacking axis and across it, may cap or fix the cross size when
 * there are several views, stores the result as the legend rectangle, then calls
 * applyGroupPadding. That calls PositionLegend, which places the rectangle by fractional left/top
 * offsets or by group alignment and records outterRect as the rectangle plus group padding.
 * applyGroupPadding then stretches both rectangles to the container's far edge on any axis where
 * the available space does not exceed the content.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendLayoutView : LegendViewBase2
    {
        ILayoutOptions _options;
        /// <summary>
        /// Copy of the container passed to the last LayoutItems call; null until LayoutItems runs.
        /// </summary>
        IRectangle _outerContainer;

        public LegendLayoutView(ILegendLayerView layout,List<ILegendView> views,ILayoutOptions options):base(layout,views)
        {
            _options = options;
        }

        public IRectangle outterRect { get; set; }

        public IRectangle _containerRect()
        {
            return _outerContainer;
        }

        /// <summary>
        /// The stacking direction follows the first view; an empty group counts as horizontal.
        /// </summary>
        protected override bool _isVertical()
        {
            if (_legendViews().Count > 0)
            {
                return _legendViews()[0]._isVertical();
            }
            return false;
        }

        /// <summary>
        /// Returns the space left for items: the container size reduced by the fractional left/top
        /// offsets and by group padding, e.g. width 400 with left 0.25 gives 300, and padding 10 on
        /// each side gives 280.
        /// </summary>
        protected override ISize CloneItemSize(ISize a)
        {
            var options = _options;

            var b = a.clone();
            //左边间距相对于容器的比例换算为绝对值
            if (options.left!=null)
            {
                b.width *= (1 - options.left.Value);
            }
            //上边间距相对于容器的比例换算为绝对值
            if (options.top != null)
            {
                b.height *= (1 - options.top.Value);
            }
            if (options.groupPadding != null)
            {
                b.width -= options.groupPadding.right.value + options.groupPadding.left.value;
                b.height -= options.groupPadding.top.value + options.groupPadding.bottom.value;
            }

            return b;
        }

        protected override void LayoutItems(List<ISize> a, List<ISize> b, List<ILegendView> c,IRectangle d,double e)
        {
            _outerContainer = d.clone();

            // total starts at e and grows along the stacking axis; the cross axis keeps the
            // largest item size including its margins.
            double maxHeight = 0, maxWidth = 0, total = e;
            int length = c.Count;
            for (var k = 0; k < length; k++)
            {
                var view = c[k];
                var size = b[k];
                var margin = view._margin();
                if (_isVertical())
                {
                    // Item heights are summed without their margins, while the cross size below
                    // does include them.
                    total += size.height;
                    maxWidth = MathHelper.larger(size.width + margin.left + margin.right, maxWidth);
                }
                else
                {
                    total += size.width;
                    maxHeight = MathHelper.larger(size.height + margin.top + margin.bottom, maxHeight);
                }
            }

            ISize s = null;
            if (_isVertical())
            {
                if (HasMultipleViews())
                {
                    // A maximum group width takes precedence; a fixed group width replaces the
                    // measured width only when no maximum is set.
                    var maxGroupW = _groupMaxWidth();
                    var groupW = _groupWidth();

                    if (maxGroupW != null)
                    {
                        maxWidth = MathHelper.min(new double?[] { maxGroupW, maxWidth });
                    }
                    else if(groupW!=null)
                    {
                        maxWidth = groupW.Value;
                    }
                }

                s = new RegionSize(maxWidth, total);
            }
            else
            {
                if (HasMultipleViews())
                {
                    var maxGroupH = _groupMaxHeight();
                    var groupH = _groupHeight();

                    if(maxGroupH!=null)
                    {
                        maxHeight = MathHelper.min(new double?[] { maxGroupH, maxHeight });
                    }
                    else if(groupH!=null)
                    {
                        maxHeight = groupH.Value;
                    }
                }

                s = new RegionSize(total, maxHeight);
            }

            // The legend rectangle starts at the origin; PositionLegend moves it afterwards.
            _setRectangle(new Rectangle(0, 0, s.width, s.height));
            
            applyGroupPadding(d);
        }

        protected void PositionLegend(IRectangle rect)
        {
            var options = _options;

            var p = _getRectangle();

            // ret is the outer box: the legend rectangle enlarged by group padding, which is
            // positioned first and then the inner rectangle is offset inside it.
            var ret = p.clone();
            double paddingX = 0,paddingY = 0;

            if(options.groupPadding!=null)
            {

                ret.width += options.groupPadding.left.value + options.groupPadding.right.value;
                paddingX = options.groupPadding.left.value;
                ret.height += options.groupPadding.top.value + options.groupPadding.bottom.value;
                paddingY = options.groupPadding.top.value;


            }


            // A fractional left offset wins over horizontal alignment, e.g. container Left 10 and
            // width 200 with left 0.5 puts ret.Left at 110; with neither set, ret keeps the
            // position cloned from the legend rectangle.
            if (options.left != null)
            {
                ret.Left = rect.Left + rect.width * options.left.Value;
            }
            else if(options.groupHAlign!=null)
            {
                switch (options.groupHAlign.Value)
                {
                    case HAlign.Left:
                        ret.Left = rect.Left;
                        break;
                    case HAlign.Center:
                        // Center example: container Left 0, width 200 and box width 50 give Left
                        // 75.
                        ret.Left = rect.Left + rect.width / 2 - ret.width / 2;
                        break;
                    case HAlign.Right:
                        ret.Left = rect.right - ret.width;
                        break;
                }
            }

            if (options.top != null)
            {
                ret.Top = rect.Top + rect.height * options.top.Value;
            }
            else if (options.groupVAlign != null)
            {
                switch (options.groupVAlign.Value)
                {
                    case VAlign.Top:
                        ret.Top = rect.Top;
                        break;
                    case VAlign.Middle:
                        ret.Top = rect.Top + rect.height / 2 - ret.height / 2;
                        break;
                    case VAlign.Bottom:
                        ret.Top = rect.bottom - ret.height;
                        break;
                }
            }

            // The inner rectangle sits inside the outer box by the left and top padding.
            p.Left = ret.Left + paddingX;
            p.Top = ret.Top + paddingY;
            outterRect = ret;
        }

        void applyGroupPadding(IRectangle rect)
        {
            var options = _options;
            var p = _getRectangle();

            // Must run first because it assigns outterRect, which the steps below resize.
            PositionLegend(rect);

            var size = CloneItemSize(rect.Size);

            // When the content is at least as tall as the space available, both rectangles are
            // stretched from the top offset (or container top) down to the container bottom
            // instead of keeping their measured height.
            if (size.height <= p.height)
            {
                double x = rect.Top, z = rect.bottom;

                if (options.top!=null)
                {
                    x = rect.Top + rect.height * options.top.Value;
                }

                outterRect.Top = x;
                outterRect.height = z - x;

                p.Top = x;
                p.height = z - p.Top;

                if (options.groupPadding != null)
                {
                    p.Top += options.groupPadding.top.value;
                    // The inner rectangle is shrunk by top and bottom padding so it stays inside
                    // the outer box.
                    p.height = p.height - options.groupPadding.bottom.value - options.groupPadding.top.value;
                }
            }

            // Same stretch horizontally: from the left offset (or container left) to the
            // container's right edge, with the inner rectangle inset by left and right padding.
            if (size.width <= p.width)
            {

                double y, w;

                y = rect.Left;
                w = rect.right;

                if (options.left!=null)
                {
                    y = rect.Left + rect.width * options.left.Value;
                }
                
                outterRect.Left = y;
                outterRect.width = w - y;
                p.Left = y;
                p.width = w - p.Left;

                if (options.groupPadding != null)
                {
                    p.Left += options.groupPadding.left.value;
                    p.width = p.width - options.groupPadding.right.value - options.groupPadding.left.value;
                }
            }
        }
    }
}
