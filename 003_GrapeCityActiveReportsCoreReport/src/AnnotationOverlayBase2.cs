/*
 * Draws one straight-line annotation on a chart and reports its bounds. OnLayout resets the shared
 * transform state to an empty LineTransformInfo. OnLayoutAttached then fills in the endpoints from
 * a LineAttachmentProviderBase, or clears the state when the line would have no length.
 * OnRenderOverlay and _getBoundingRectangle read that state, drawing nothing or returning null
 * until both endpoints exist.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AnnotationOverlayBase2 : AnnotationShape2<IPointLink>, IBoundingRectProvider, IInterfaceQuery
    {
        public IPointLink _getLineTransformInfo()
        {
            return transformInfo as IPointLink;
        }

        /// <summary>
        /// Only the transform state is copied to the clone; no attachment agent is bound to it.
        /// </summary>
        public override IAnnotation _clone()
        {
            var clone = new AnnotationOverlayBase2();
            if (transformInfo != null)
            {
                clone.transformInfo = transformInfo.clone();
            }

            return clone;
        }

        public override IAttachmentAgent Bind(IAttachmentAgentFactory objectModel)
        {
            if (objectModel != null)
            {
                // The factory is asked for an agent under a fixed key, and the agent is bound here
                // before it is returned; a null factory or no agent gives null.
                var rendererHandler = objectModel._queryAttachmentAgent("wdwjTScbA8BL5xQVh3wj5V1xA/s", this);
                if (rendererHandler != null)
                {
                    _bindAttachmentAgent(rendererHandler);
                    return rendererHandler;
                }
            }

            return null;
        }

        protected override void OnLayout(IRenderSurface renderingContext, IRenderState renderingOption)
        {
            // The state is rebuilt on each pass, and OnLayoutAttached writes into this object, so
            // it relies on this running first.
            transformInfo = new LineTransformInfo();
        }

        protected override void OnLayoutAttached(IRenderSurface renderingContext, IAttachmentAgent attachmentAgent, IRenderState renderingOption)
        {
            if (attachmentAgent is LineAttachmentProviderBase)
            {
                var info = (attachmentAgent as LineAttachmentProviderBase).lineAttachmentInfo(this);
                // Missing info or equal endpoints clear the state, so nothing is drawn.
                if (info == null || info.start.equalsWith(info.EndPoint))
                {
                    transformInfo = null;
                    return;
                }

                var lineInfo = _getLineTransformInfo();
                // The vector runs from start to end, so (10,40) to (30,20) gives (20,-20); it and
                // its reverse both go to ResolveEndPoint for each end.
                Vector2D2 direction = new Vector2D2(info.EndPoint.X - info.start.X, info.EndPoint.Y - info.start.Y);
                Vector2D2 reversedDirection = direction.reverse();
                lineInfo._updateLocation(ResolveEndPoint(info.start, direction, reversedDirection), ResolveEndPoint(info.EndPoint, direction, reversedDirection));
            }
        }

        protected override void OnRenderOverlay(IRenderSurface renderingContext, IRenderState renderingOption)
        {
            var info = _getLineTransformInfo();
            if (info != null)
            {
                IPoint start = default(IPoint), end = default(IPoint);
                if (info._getStart() != null && info._getEnd() != null)
                {
                    start = info._getStart();
                    end = info._getEnd();
                    renderingContext.drawLine(start.X, start.Y, end.X, end.Y, null, null);
                }
            }
        }


        public virtual IRectangle _getBoundingRectangle()
        {
            double top = default(double), height = default(double), width = default(double);
            var lineInfo = _getLineTransformInfo();
            if (lineInfo != null)
            {
                if (lineInfo._getStart() != null && lineInfo._getEnd() != null)
                {
                    // For example, endpoints (10,40) and (30,20) give left 10, top 20, width 20
                    // and height 20, in either order.
                    var left = System.Math.Min(lineInfo._getStart().X, lineInfo._getEnd().X);
                    top = System.Math.Min(lineInfo._getStart().Y, lineInfo._getEnd().Y);
                    height = System.Math.Max(lineInfo._getStart().Y, lineInfo._getEnd().Y) - top;
                    width = System.Math.Max(lineInfo._getStart().X, lineInfo._getEnd().X) - left;

                    return new Rectangle(left, top, width, height);
                }
            }

            return null;
        }

        public override IInterfaceQuery queryInterface(string targetTypeName)
        {
            // This key returns the annotation wrapped by BoundedItem.Pack; other names go to the
            // base class.
            if (targetTypeName == "cat:agb")
            {
                return BoundedItem.Pack(this);
            }

            return base.queryInterface(targetTypeName);
        }

    }
}
