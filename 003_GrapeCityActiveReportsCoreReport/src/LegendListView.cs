/*
 * Lays out legends docked at one edge of the plot, stacking them along that edge: left and right
 * count as vertical, top and bottom as horizontal. LayoutItems measures the stack and applies any
 * group width or height limits. It then stores, via _setRectangle, a rectangle set against its
 * edge of the given one, which the back layer reads back to shrink the space left for the plot.
 */
using GrapeCity.DataVisualization.Options;
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class LegendListView : LegendViewBase2
    {
        private LegendPosition position;

        public LegendListView(ILegendLayerView layerView, List<ILegendView> legendViews, LegendPosition position) : base(layerView, legendViews)
        {
            _position = position;
        }

        public LegendPosition _position
        {
            get
            {
                return position;
            }

            set
            {
                position = value;
            }
        }

        protected override bool _isVertical()
        {
            return _position == LegendPosition.Left || _position == LegendPosition.Right;
        }

        /// <summary>
        /// Main size adds up item extents along the edge, starting from offset and without margins.
        /// Cross size is the largest item extent across it, margins included. Example, Left with no
        /// group limits: items 60x20 and 80x30, left and right margins 5, offset 0 and rect height
        /// 40 give main 50, cross max(70, 90) = 90 and legend size 90x40.
        /// </summary>
        protected override void LayoutItems(List<ISize> availableSizes, List<ISize> itemSizes, List<ILegendView> legendViews, IRectangle rect, double offset)
        {
            double crossSize = 0;
            var mainSize = offset;
            int count;
            int index;
            for (count = legendViews.Count, index = 0; index < count; index += 1)
            {
                var legendView = legendViews[index];
                var itemSize = itemSizes[index];
                var margin = legendView._margin();
                if (_isVertical())
                {
                    mainSize += itemSize.height;
                    crossSize = MathHelper.larger(itemSize.width + margin.left + margin.right, crossSize);
                }
                else
                {
                    mainSize += itemSize.width;
                    crossSize = MathHelper.larger(itemSize.height + margin.top + margin.bottom, crossSize);
                }
            }
            ISize legendSize;
            if (_isVertical())
            {
                // Group limits apply only when HasMultipleViews is true. A max only lowers the
                // cross size, and a fixed size is used only when no max is set.
                if (HasMultipleViews())
                {
                    var groupMaxWidth = _groupMaxWidth();
                    var groupWidth = _groupWidth();
                    if (groupMaxWidth.HasValue)
                    {
                        crossSize = MathHelper.smaller(groupMaxWidth.Value, crossSize);
                    }
                    else if (groupWidth.HasValue)
                    {
                        crossSize = groupWidth.Value;
                    }
                }
                legendSize = new RegionSize(crossSize, MathHelper.smaller(mainSize, rect.height));
            }
            else
            {
                if (HasMultipleViews())
                {
                    var groupMaxHeight = _groupMaxHeight();
                    var groupHeight = _groupHeight();
                    if (groupMaxHeight.HasValue)
                    {
                        crossSize = MathHelper.smaller(groupMaxHeight.Value, crossSize);
                    }
                    else if (groupHeight.HasValue)
                    {
                        crossSize = groupHeight.Value;
                    }
                }
                legendSize = new RegionSize(MathHelper.smaller(mainSize, rect.width), crossSize);
            }
            // Only the cross size reaches the rectangle, and along the edge it keeps the full
            // extent of rect. A position outside the four edges leaves rect unchanged.
            var rectangle = rect.clone();
            switch (_position)
            {
                case LegendPosition.Left:
                    {
                        rectangle.width = legendSize.width;
                        break;
                    }

                case LegendPosition.Right:
                    {
                        // Aligned to rect's right edge: for example, rect right 400 and width 90
                        // give Left 310.
                        rectangle.Left = rect.right - legendSize.width;
                        rectangle.width = legendSize.width;
                        break;
                    }

                case LegendPosition.Top:
                    {
                        rectangle.height = legendSize.height;
                        break;
                    }

                case LegendPosition.Bottom:
                    {
                        rectangle.height = legendSize.height;
                        rectangle.Top = rect.bottom - legendSize.height;
                        break;
                    }
            }
            _setRectangle(rectangle);
        }
    }
}
