/*
 * Builds, lays out and draws one text label for each node of the sankey plot view that owns it.
 * CreateLabelViews visits every node of the owner, asks a SankeyNodeLabelBuilder for the node's
 * text, and skips the node when that text is null. When there is text, the builder passed to the
 * constructor makes the label view, and the label goes into a new list. LayoutLabels lays out
 * every label. RenderContent first runs the overlap check with the plot's overlapping-labels
 * option, then draws only the labels that are not flagged as overlapping.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization;

    internal class LabelContainerView<T0> : DataLabelViewBase2<T0, ISankeyLabelContainer, ISankeyLabelView> where T0 : ISankeyPlotView
    {
        private ISankeyLabelBuilder nodeLabelViewBuilder;
        private INodeLabelBuilder sankeyLabelHandler;
        public LabelContainerView(T0 labelContainerView, ISankeyLabelContainer container, ISankeyLabelBuilder nodeLabelViewBuilder) : base(labelContainerView, container) { this.nodeLabelViewBuilder = nodeLabelViewBuilder; sankeyLabelHandler = new SankeyNodeLabelBuilder(); }
        /// <summary>
        /// Owner is the plot view given to the constructor as the first argument, so this cast
        /// matches the T0 constraint.
        /// </summary>
        private ISankeyPlotView labelContainerView() { return (ISankeyPlotView)Owner; }
        protected override List<ISankeyLabelView> CreateLabelViews() 
        {
            return (new Func<List<ISankeyLabelView>>(delegate
            {
                var nodeLabelViews = new List<ISankeyLabelView>();
                var processNode = new IViewVisitor<ISankeyNodeView, IEventState>((node, title) =>
                {
                    var text = sankeyLabelHandler._buildNodeLabelText(node, node._textOption);
                    if (text != null) { ArrayExtensions.Push(nodeLabelViews, nodeLabelViewBuilder._buildNodeLabelView(node, text, node._textOption)); }
                });
                labelContainerView()._traverseNodeView<IEventState>(processNode, null);
                return nodeLabelViews;
            }))();
        }
        protected override void LayoutLabels(IRenderSurface context, IRenderState chartArea)
        {
            foreach (var label in labelViews) label._layout(context, chartArea);
        }
        protected override void RenderContent(IRenderSurface context, IRenderState chartArea)
        {
            // This must run before the loop below, because the loop reads each label's overlap
            // flag to decide what to draw.
            IntersectionChecker._checkOverlap(chartArea, labelViews, labelContainerView()._getSankeyPlotDefinition()._getNodeTextOption().overlappingLabels);
            foreach (var label in labelViews)
            {
                if (!label._getOverlap()) { label._render(context, chartArea); }
            }
        }
        public override IInterfaceQuery queryInterface(string name) { if (name == "") { return this; }; return null; }
    }
}
