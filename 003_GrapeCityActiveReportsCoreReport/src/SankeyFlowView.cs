using System.Collections.Generic;

using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// The element to draw the link between two nodes.
    /// </summary>
    internal class SankeyFlowView: FlowViewBase, ISankeyXyFlowView, ISankeyFlowView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding
    {
        private IPoint _start;
        private IPoint _end;
        private double _curveWidth;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="plotView">The sankey plot view.</param>
        /// <param name="item">The flow data.</param>
        /// <param name="source">Source node.</param>
        /// <param name="target">Target node.</param>
        /// <param name="styleBuilder">The style builder of the flow.</param>
        public SankeyFlowView(ISankeyXyPlotView plotView, ISankeyFlowDataModel item, ISankeyXyNodeView source, ISankeyXyNodeView target, IPointStyleBuilder styleBuilder) : base(plotView, item, styleBuilder)
        {
            this._source = source;
            this._target = target;
        }

        public ISankeyXyPlotView _sankeyPlotView()
        {
            return (object)this.Owner as ISankeyXyPlotView;
        }

        /// <summary>
        /// Get the points that compose the link path.
        /// </summary>
        /// <returns>The points collection that compose the path.</returns>
        protected override List<IPoint> CreateAdornerLocations()
        {
            IPoint coord0, coord1;
            double curveWidth;
            Point2D coord00;
            Point2D coord01;
            Point2D coord02;
            Point2D coord03;
            List<IPoint> coordList;

            var _start = this._start;// {x, y}
            var _end = this._end;//{x, y}
            var _curveWidth = this._curveWidth;
            coord0 = _start;
            coord1 = _end;
            curveWidth = _curveWidth;
            coord00 = new Point2D(coord0.X, coord0.Y - curveWidth / 2);
            coord01 = new Point2D(coord0.X, coord0.Y + curveWidth / 2);
            coord02 = new Point2D(coord1.X, coord1.Y - curveWidth / 2);
            coord03 = new Point2D(coord1.X, coord1.Y + curveWidth / 2);
            coordList = new List<IPoint>
{coord00, coord01, coord02, coord03};
            return coordList;
        }

        /// <summary>
        /// Draw the path.
        /// </summary>
        /// <param name="g"></param>
        /// <param name="state"></param>
        protected override void RenderContent(IRenderSurface g, IRenderState state)
        {
            IStyle2 style;

            g.beginTransform();

            var style1 = this._calculateStyle(state);
            style = style1;
            StyleBuilder._applyStyle(g, style);
            this.FlowPath = BuildFlowPath(this._start, this._end, this._curveWidth);
            g.drawPath(this.FlowPath, PathFillType.EvenOdd, LineCap.Butt, LineJoin.Miter, null, null);
            g.restoreTransform();
        }

        #region getters and setters for source and target

        /// <summary>
        /// Source node
        /// </summary>
        public ISankeyXyNodeView _source { get; private set; }

        /// <summary>
        /// Target node
        /// </summary>
        public ISankeyXyNodeView _target { get; private set; }

        /// <summary>
        /// The value of `start` property
        /// </summary>
        /// <returns>Return start point of path path.</returns>
        public IPoint _getStart()
        {
            return this._start;
        }

        /// <summary>
        /// The value of `start` property
        /// </summary>
        /// <param name="value">The new value of start point for path.</param>
        public void _setStart(IPoint value)
        {
            this._start = value;
            this.ResetAdornerLocations();
        }

        /// <summary>
        /// The value of  `end` property
        /// </summary>
        /// <returns>Return end point of path path.</returns>
        public IPoint _getEnd()
        {
            return this._end;
        }

        /// <summary>
        ///  The value of `end` property
        /// </summary>
        /// <param name="value">The new value of end point for path.</param>
        public void _setEnd(IPoint value)
        {
            this._end = value;
            this.ResetAdornerLocations();
        }

        /// <summary>
        /// The value of `curveWidth` property.
        /// </summary>
        /// <returns>Return curve width for path.</returns>
        public double _getCurveWidth()
        {
            return this._curveWidth;
        }

        /// <summary>
        /// The value of `curveWidth` property.
        /// </summary>
        /// <param name="value">The new curve width for path.</param>
        public void _setCurveWidth(double value)
        {
            _curveWidth = value;
            ResetAdornerLocations();
        }

        #endregion

        /// <inheritdoc/>
        public override ISankeyPlotView _getSankeyPlotView()
        {
            return this._sankeyPlotView();
        }

        /// <inheritdoc/>
        public override ISankeyNodeView _getSourceNodeView()
        {
            return this._source;
        }
        
        /// <inheritdoc/>
        public override ISankeyNodeView _getTargetNodeView()
        {
            return this._target;
        }

        /// <inheritdoc/>
        public override int _getIndex()
        {
            var children = this._sankeyPlotView()._flowViews;
            return children.IndexOf(this);
        }

        /// <inheritdoc/>
        public override IShape _shape()
        {
            return null;
        }

        /// <inheritdoc/>
        public override IInterfaceQuery queryInterface(string typeName)
        {
            if (typeName == "ISankeyFlowView")
            {
                return this;
            }
            return base.queryInterface(typeName);
        }

        /// <summary>
        /// Build the closed path of the link between the start and the end point.
        /// </summary>
        /// <param name="start">Start point of the link.</param>
        /// <param name="end">End point of the link.</param>
        /// <param name="curveWidth">Width of the link.</param>
        /// <returns>The path of the link.</returns>
        private IPath BuildFlowPath(IPoint start, IPoint end, double curveWidth)
        {
            IPathCommandBuilder builder = PathCommandBuilder._defaultPathCommandBuilder;
            var middleX = (start.X + end.X) / 2;
            var commands = new List<IPathCommand>();
            commands.Add(builder._buildMoveToPathCommand(start.X, start.Y - curveWidth / 2, false, 0, 0));
            commands.Add(builder._buildCurveToPathCommand(middleX, start.Y - curveWidth / 2, middleX, end.Y - curveWidth / 2, end.X, end.Y - curveWidth / 2, false, 0, 0));
            commands.Add(builder._buildLineToPathCommand(end.X, end.Y + curveWidth / 2, false, 0, 0));
            commands.Add(builder._buildCurveToPathCommand(middleX, end.Y + curveWidth / 2, middleX, start.Y + curveWidth / 2, start.X, start.Y + curveWidth / 2, false, 0, 0));
            commands.Add(builder._buildClosePathCommand());
            return ChartPathBuilder._defaultPathBuilder._buildPath(commands);
        }

    }
}
