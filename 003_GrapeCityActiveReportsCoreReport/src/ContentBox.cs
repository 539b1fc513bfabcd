/*
 * Wraps a shape geometry in an attachable shape that takes its size from the content and anchors
 * it to a chart point. During layout attachment it refreshes the content, copies the content box
 * into its IShapeBox transform info, and computes where the connection goes. At overlay time it
 * draws only after a connection point exists, re-measuring the content if it is dirty and drawing
 * it as a group through MatrixSource.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Infrastructure;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Chart.CSharp;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ContentBox<T0> : AttachableShape where T0 : IShapeGeometry
    {
        private T0 content;
        public ContentBox(double? left=default, double? top=default,double? size=default):base(left, top, size)
        {
        }
        
        public T0 _getContent()
        {
            return this.content;
        }
        
        public void _setContent(T0 value)
        {
            this.content = value;
        }
        
        public void Init()
        {
            this.MatrixSource = null;
        }
        
        /// <summary>
        /// Calls _refresh on the content on every call, whatever its dirty flag says, then copies
        /// the content box's width and height onto this shape.
        /// </summary>
        public void _refreshSize(IRenderSurface surface)
        {
            IRectangle box = default;
            if ((this._getContent() != null))
            {
                this.content._refresh(surface);
                box = this.content.GetBox();
                this.width = box.width;
                this.height = box.height;
            }
        }
        
        /// <summary>
        /// Delegates to the content, so the content must be set before any attachment point is
        /// requested.
        /// </summary>
        protected override IPoint FindAttachmentPoint(PointAttachmentInfo info, IMatrix matrix)
        {
            return this.content._junction(matrix, info);
        }
        
        /// <summary>
        /// Acts only when content is present and the agent is a point attachment agent that returns
        /// placement info for this shape. The box must be updated before the connection placement
        /// is computed, because the placement uses the shape's current size.
        /// </summary>
        protected override void OnLayoutAttached(IRenderSurface surface, IAttachmentAgent agent, IRenderState state)
        {
        if ((this._getContent() != null))
        {
        if ((agent is PointAttachmentAgentBase))
        {
        PointAttachmentInfo info = (agent as PointAttachmentAgentBase).pointAttachmentInfo(this);
        if ((info != null))
        {
            this.UpdateShapeBox(surface);
            this.ComputeConnectionPlacement(info);
        }
    }
}
}
        
        /// <summary>
        /// The transform info must be an IShapeBox, because a failed cast yields null and the
        /// setters then throw.
        /// </summary>
        private void UpdateShapeBox(IRenderSurface surface)
        {
        this._refreshSize(surface);
        if ((this.content != null))
        {
        IRectangle box = this.content.GetBox();
        IShapeBox shapeBox = this._getMatrixTransformInfo() as IShapeBox;
        shapeBox._setLeft(box.Left);
        shapeBox._setTop(box.Top);
        shapeBox._setWidth(box.width);
        shapeBox._setHeight(box.height);
    }
}
        
        /// <summary>
        /// Nothing is drawn until layout has assigned a connection point. Before drawing, the
        /// content is re-measured if it is dirty, so its stored sizes match the current text.
        /// </summary>
        protected override void OnRenderOverlay(IRenderSurface surface, IRenderState state)
        {
        if ((this._getMatrixTransformInfo() as IShapeBox)._getConnectionPoint() != null)
        {
            this.content._renderRefresh(surface);
            surface.drawGroup(null, null, this.MatrixSource, new RenderCallback(this.DrawContent));
        }
    }
        
        public void _updateTransformInfo(IInterpolable value)
        {
            this.transformInfo = value;
        }
        
        private void DrawContent(IRenderSurface surface)
        {
            this.content.Draw(surface);
        }
    }
}
