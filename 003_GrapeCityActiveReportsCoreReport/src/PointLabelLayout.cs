/*
 * Builds, places and draws data labels for the points of a radial plot, each label standing off
 * from its point around a circle. CreateLabelViews walks the owner's filtered points, makes a
 * PieOffsetLabelView for each point that has a data label, and links the view back to its point.
 * When labels are enabled, rendering first lays the labels out. Every label is sized, then
 * RadialLabelArranger spreads them around a circle of half the plot's shorter side, centered on
 * the plot center. For bar series views both steps run a second time before each label is drawn.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PointLabelLayout : PointDataLabelViewBase<ICartesianPlotView, IDataLabelDefinition, IPieOffsetView>
    {
        public PointLabelLayout(ICartesianPlotView plotView, IDataLabelDefinition clipItem) : base(plotView, clipItem)
        {
        }

        protected override List<IPieOffsetView> CreateLabelViews()
        {
            List<IPieOffsetView> rel = new List<IPieOffsetView>();

            // Points without a label view are skipped. Each kept view is both collected and
            // attached to its point through _dataLabelView.
            foreach (IChartPointView pointView in this.Owner._filterPointViews())
            {
                IPieOffsetView labelView = this.CreateLabelView(pointView);
                if (labelView != null)
                {
                    rel.Push(labelView);
                    pointView._dataLabelView(labelView);
                }
            }

            return rel;
        }

        protected override IPieOffsetView CreateLabelView(IChartPointView labelOwner)
        {
            double angle, offset;
            ITextHolder labelDef = labelOwner._dataLabel();
            // A point with no data label definition gets no view.
            if (labelDef == null) return null;

            DataLabelOptions2 option = labelOwner.Text as DataLabelOptions2;

            if (labelOwner is IDonutBarPointView)
            {
                IDonutBarPointView pointView = labelOwner as IDonutBarPointView;
                // A donut slice's label is anchored at the slice's mid-angle on its radius.
                angle = pointView._getStartAngle() + pointView._getSweep() / 2.0;
                double radius = pointView._getRadius();
                IPoint textanchor = pointView._getPointCoordOnDonutShape(angle, radius);
                IRectangle rect = pointView._getPlotView()._getLayoutView()._rectangle();
                // The offset is half the shorter side of the layout rectangle plus the option's
                // offset, with a NaN offset counted as 0. For example, a 400 by 300 rectangle with
                // offset 10 gives 160.
                offset = (rect.width < rect.height ? rect.width : rect.height) / 2.0 + (double.IsNaN(option.offset) ? 0 : option.offset);
                // The legend color is preferred, with the series color as the fallback.
                var color = pointView._getLegendColor() ?? pointView._getCartesianSeriesView().color;
                var barSeriesView = pointView._getPlotView() as IBarSeriesView;
                return new PieOffsetLabelView(option, pointView, angle, offset, textanchor.X, textanchor.Y, labelDef, barSeriesView, color);
            }
            else if (labelOwner is ICartesianPointView)
            {
                ICartesianPointView pointView = labelOwner as ICartesianPointView;
                ICartesianGroupView groupView = pointView._getCartesianSeriesView()._getCartesianGroupView();
                IAxisView xAxisView = groupView._xAxisView();
                double? scaleValue = groupView._getXScaleValue(pointView);
                // The scaled X value serves as the radial distance and the scaled Y value as the
                // angle. Range points use the larger of their lower and upper Y.
                double? xValue = xAxisView._scaleModel._value(scaleValue);
                IAxisView yAxisView = groupView._yAxisView();
                ItemView info = groupView._getYScaleValue(pointView);
                double? yValue = pointView._isRangePointView()
                    ? yAxisView._scaleModel._value(MathHelper.max(new double?[] { info.lowerY, info.upperY }))
                    : yAxisView._scaleModel._value(info.upperY);
                // A point whose scaled values are null or NaN gets no label.
                if (xValue == null || yValue == null || Double.IsNaN(xValue.Value) || Double.IsNaN(yValue.Value)) return null;

                double xOffset = groupView._getXOffset() ?? 0;
                // The center moves out along the angle by xOffset times xValue, and the text lies
                // a further xValue along that angle. The text therefore sits at xValue times (1 +
                // xOffset) from the group center, for example 150 for xValue 100 and xOffset 0.5.
                double centerX = groupView.CenterX() + xOffset * Math.Cos(yValue.Value) * xValue.Value;
                double centerY = groupView.CenterY() + xOffset * Math.Sin(yValue.Value) * xValue.Value;
                angle = yValue.Value;
                IRectangle rect = groupView._getCartesianPlotView()._getLayoutView()._rectangle();
                offset = (rect.width < rect.height ? rect.width : rect.height) / 2.0 + (double.IsNaN(option.offset) ? 0 : option.offset);
                double textX = centerX + Math.Cos(angle) * xValue.Value;
                double textY = centerY + Math.Sin(angle) * xValue.Value;
                var color = labelOwner._getLegendColor() ?? pointView._getCartesianSeriesView().color;
                return new PieOffsetLabelView(option, labelOwner, angle, offset, textX, textY, labelDef, labelOwner._getPlotView(), color);
            }
            return null;
        }

        protected override void LayoutLabels(IRenderSurface canvas, IRenderState resource)
        {
            useData();
            //对所有标签进行初始布局和尺寸计算
            foreach (IPieOffsetView view in this.labelViews)
            {
                view._layoutLabel(canvas, resource);
            }

            ICartesianPlotView plotView = this.Owner;
            IRectangle plotRect = plotView._rectangle();
            // The circle radius is half of the plot rectangle's shorter side, centered at the
            // plot's cx and cy.
            double bandwidth = (plotRect.width < plotRect.height ? plotRect.width : plotRect.height) / 2.0;
            //围绕数据点搜寻合适的布局点
            RadialLabelArranger.arountCircle(this.labelViews, bandwidth, plotView._cx(), plotView._cy());

            // The second pass runs only when the owning plot view is also an IBarSeriesView.
            if (plotView is IBarSeriesView)
            {
                foreach (IPieOffsetView view in this.labelViews)
                {
                    view._layoutLabel(canvas, resource);
                }

                //重新布局一次标签,防止因为标签尺寸的变化而导致的布局失败.
                RadialLabelArranger.arountCircle(this.labelViews, bandwidth, plotView._cx(), plotView._cy());
            }
        }

        protected override void RenderContent(IRenderSurface canvas, IRenderState resource)
        {
            // Layout is redone on every render before drawing. Nothing is laid out or drawn when
            // _renderLabel is false.
            if (resource._renderLabel)
            {
                LayoutLabels(canvas, resource);
                foreach (IPieOffsetView view in this.labelViews)
                {
                    view._render(canvas, resource);
                }
            }
        }

        public override IInterfaceQuery queryInterface(string type)
        {
            // Only the type string "InterlacedLabelOfDataPointGroup" returns this instance; every
            // other string gives null.
            return type == "InterlacedLabelOfDataPointGroup" ? this : null;
        }
    }

}
