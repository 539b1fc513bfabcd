/*
 * Arranges pie-style labels around a circle and supplies the plugin that builds the free-axis
 * center data label. arountCircle sorts labels into groups by angle and sets each label's relative
 * position. It derives one shared offset from the largest label size and runs an overlap pass
 * within each group. It then clears overlap flags across the groups joined together.
 * AddonChartLabel answers interface queries for label names and hands out an
 * Addon2DDataLabelDefinition only for chart-scoped, center-positioned labels in free axis modes;
 * every other combination yields null.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart.CoreUI.Layout;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class RadialLabelArranger
    {
        public static void arountCircle(List<IPieOffsetView> labels, double radius, double centerX, double centerY)
        {
            var leftlabels = new List<IPieOffsetView>();
            var rightlabels = new List<IPieOffsetView>();
            var bigQlabels = new List<IPieOffsetView>();
            var smallQlabels = new List<IPieOffsetView>();
            // Running maximum width and height are tracked separately, so the two may come from
            // different labels.
            ISize maxSize = new RegionSize(0, 0);
            foreach (var item in labels)
            {
                var angle = item._getAngle();
                if (angle > 0 && angle < Math.PI * 1 / 2)
                {
                    item._setPosition((double)RelativePosition.CenterBottom);
                    leftlabels.Push(item);
                }
                else if (angle >= Math.PI * 1 / 2 && angle < Math.PI)
                {
                    item._setPosition((double)RelativePosition.Center);
                    bigQlabels.Push(item);
                }
                else if (angle >= Math.PI && angle < Math.PI * 3 / 2)
                {
                    item._setPosition((double)RelativePosition.LeftMiddle);
                    rightlabels.Push(item);
                }
                else if (angle >= Math.PI * 3 / 2 && angle < MathHelpers.TwoPi)
                {
                    item._setPosition((double)RelativePosition.RightMiddle);
                    smallQlabels.Push(item);
                }
                var size = item._rectangle().size;
                if (size.width > maxSize.width) maxSize.width = size.width;
                if (size.height > maxSize.height) maxSize.height = size.height;
            }

            // Shared push distance: a widest label of 50 and a tallest of 30 give sqrt(2500 - 900)
            // = 40. Each group scales it by the absolute sine of a label's angle.
            var offset = MathHelper.sqrt(maxSize.width * maxSize.width - maxSize.height * maxSize.height);
            arountCircleSort3(rightlabels, offset);
            arountCircleSort5(bigQlabels, offset);
            arountCircleSort2(smallQlabels, offset);
            arountCircleSort4(leftlabels, offset);
            // The group order here sets the order of the final pass: π to 3π/2, then π/2 to π,
            // then 3π/2 to 2π, then 0 to π/2.
            arountCircleSort1(rightlabels.concat(bigQlabels, smallQlabels, leftlabels));
        }

        /// <summary>
        /// Skips missing and hidden labels. For each visible label it walks forward and clears the
        /// overlap flag of each label while that label's rectangle still intersects the visible
        /// one, stopping at the first gap or missing entry. Starting at j = i compares the label
        /// with itself first.
        /// </summary>
        private static void arountCircleSort1(List<IPieOffsetView> labels)
        {
            var length = labels.Count;
            for (var i = 0; i < length; i++)
            {
                var label = labels.Get(i);
                if (label == null)
                {
                    continue;
                }
                if (!label._isVisible())
                {
                    continue;
                }
                for (var j = i; j < length; j += 1)
                {
                    var item2 = labels.Get(j);
                    if (item2 == null)
                    {
                        break;
                    }
                    if (!item2._rectangle().intersectsWith(label._rectangle()))
                    {
                        break;
                    }
                    item2._setOverlap(false);
                }
            }
        }

        /// <summary>
        /// Checks the label against each earlier-processed label. On a hit it asks _offsety to
        /// shift by the item's top minus the label's bottom. It returns false as soon as a shift is
        /// refused, and true when every hit was accepted or nothing intersected. Rectangles are
        /// re-read for each item, so an earlier shift affects later checks.
        /// </summary>
        private static bool arountCircleMoveLeft(List<IPieOffsetView> labels, IPieOffsetView label)
        {
            foreach (var item in labels)
            {
                if (item._rectangle().intersectsWith(label._rectangle()))
                {
                    var offset = (item._rectangle().top - label._rectangle().bottom);
                    if (label._offsety(offset, true))
                    {
                        continue;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Same loop as arountCircleMoveLeft, but the shift is the item's bottom minus the label's
        /// top, the opposite sign.
        /// </summary>
        private static bool arountCircleMoveRight(List<IPieOffsetView> labels, IPieOffsetView label)
        {
            foreach (var item in labels)
            {
                if (item._rectangle().intersectsWith(label._rectangle()))
                {
                    var offset = (item._rectangle().bottom - label._rectangle().top);
                    if (label._offsety(offset, true))
                    {
                        continue;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Handles the π to 3π/2 group in ascending angle order, checking each label only against
        /// those before it. If shifting against them fails, the label's offset grows by xOffset
        /// times |sin(angle)|; 40 at 7π/6 adds 20. The opposite shift is then tried, and its result
        /// is ignored. A missing angle or offset counts as 0.
        /// </summary>
        private static void arountCircleSort3(List<IPieOffsetView> labels, double xOffset)
        {
            var length = labels.Count;
            labels.Sort(delegate (IPieOffsetView x, IPieOffsetView y)
            {
                var a = (x._getAngle() == null) ? 0 : (double)x._getAngle();
                var b = (y._getAngle() == null) ? 0 : (double)y._getAngle();
                return a - b;
            });
            for (var i = 0; i < length; i++)
            {
                var delta = xOffset;
                var current = labels[i];
                if (arountCircleMoveLeft(labels.slice(0, i), current))
                {
                    continue;
                }
                var offset2 = current._getOffset() == null ? 0 : (double)current._getOffset();
                current._setOffset(offset2 + delta * MathHelper.abs(MathHelper.sin(current._getAngle())));
                arountCircleMoveRight(labels.slice(0, i), current);
            }
        }

        /// <summary>
        /// Same scheme for the 0 to π/2 group in ascending order. The first attempt is
        /// arountCircleMoveRight, and the retry after the offset grows is arountCircleMoveLeft.
        /// </summary>
        private static void arountCircleSort4(List<IPieOffsetView> labels, double xOffset)
        {
            var length = labels.Count;
            labels.Sort(delegate (IPieOffsetView x, IPieOffsetView y)
            {
                double a = (x._getAngle() == null) ? 0 : (double)x._getAngle();
                double b = (y._getAngle() == null) ? 0 : (double)y._getAngle();
                return a - b;
            });
            for (var i = 0; i < length; i++)
            {
                var delta = xOffset;
                var current = labels[i];
                if (arountCircleMoveRight(labels.slice(0, i), current))
                {
                    continue;
                }
                var offset2 = current._getOffset() == null ? 0 : (double)current._getOffset();
                current._setOffset(offset2 + delta * MathHelper.abs(MathHelper.sin(current._getAngle())));
                arountCircleMoveLeft(labels.slice(0, i), current);
            }
        }

        /// <summary>
        /// Same scheme for the 3π/2 to 2π group, walked in descending angle order, with the left
        /// shift first and the right shift after the offset grows.
        /// </summary>
        private static void arountCircleSort2(List<IPieOffsetView> labels, double xOffset)
        {
            var length = labels.Count;
            labels.Sort(delegate (IPieOffsetView x, IPieOffsetView y)
            {
                double a = (x._getAngle() == null) ? 0 : (double)x._getAngle();
                double b = (y._getAngle() == null) ? 0 : (double)y._getAngle();
                return b - a;
            });
            for (var i = 0; i < length; i++)
            {
                var delta = xOffset;
                var current = labels[i];
                if (arountCircleMoveLeft(labels.slice(0, i), current))
                {
                    continue;
                }
                var offset2 = current._getOffset() == null ? 0 : (double)current._getOffset();
                current._setOffset(offset2 + delta * MathHelper.abs(MathHelper.sin(current._getAngle())));
                arountCircleMoveRight(labels.slice(0, i), current);
            }
        }

        /// <summary>
        /// Same scheme for the π/2 to π group in descending angle order, with the right shift first
        /// and the left shift as the retry.
        /// </summary>
        private static void arountCircleSort5(List<IPieOffsetView> labels, double xOffset)
        {
            var length = labels.Count;
            labels.Sort(delegate (IPieOffsetView x, IPieOffsetView y)
            {
                var a = (x._getAngle() == null) ? 0 : (double)x._getAngle();
                var b = (y._getAngle() == null) ? 0 : (double)y._getAngle();
                return b - a;
            });
            for (var i = 0; i < length; i++)
            {
                var delta = xOffset;
                var current = labels[i];
                if (arountCircleMoveRight(labels.slice(0, i), current))
                {
                    continue;
                }
                var offset2 = current._getOffset() == null ? 0 : (double)current._getOffset();
                current._setOffset(offset2 + delta * MathHelper.abs(MathHelper.sin(current._getAngle())));
                arountCircleMoveLeft(labels.slice(0, i), current);
            }
        }
    }
    /// <summary>
    /// Plugin whose Name, Type and priority are fixed by its constructor and exposed only through
    /// private setters. It serves both as the data label builder and as its own interface query
    /// target.
    /// </summary>
    internal class AddonChartLabel : IDataLabelDefinitionBuilder, IInterfaceQuery, IPlugin
    {
        /// <summary>
        /// 实现插件基本接口
        /// </summary>
        public AddonChartLabel()
        {
            Name = "legacyChartLabel";
            priority = 1;
            Type = "label";
        }
        /// <summary>
        /// Shared instance for callers that need the plugin without constructing one.
        /// </summary>
        public static readonly AddonChartLabel _defaultPlugin = new AddonChartLabel();
        private bool isFreeMode(IPlotDefinition2 state)
        {
            return state._plotConfigOption.axisMode == Chart2D.AxisMode.BESTFITFREE || state._plotConfigOption.axisMode == Chart2D.AxisMode.FREE;
        }

        /// <summary>
        /// Returns a definition only when scope equals "chart", the plot's axis mode is FREE or
        /// BESTFITFREE, and the position is Center. Every other combination returns null.
        /// </summary>
        public IDataLabelDefinition _buildDataLabelDefinition(IPlotDefinition2 state, DataLabelOptions2 options, IPluginConfig unitConvert)
        {
            if (options.scope == "chart" && isFreeMode(state))
            {
                switch (options.position)
                {
                    case TextPosition.Center:
                        return new Addon2DDataLabelDefinition(state, options);
                    default:
                        return null;
                }
            }
            else
            {
                return null;
            }
        }
        public string Name { get; private set; }
        public string Type { get; private set; }
        public double priority { get; private set; }
        /// <summary>
        /// Returns this object for the exact names "label" and "chartLabel", and null for any other
        /// name, including names that differ only in case.
        /// </summary>
        public IInterfaceQuery queryInterface(string name)
        {
            if ((name != "label") && (name != "chartLabel"))
            {
                return null;
            }
            return this;
        }
    }
}
