/*
 * Abstract base for chart annotation shapes that holds x and y offsets, a bound attachment agent
 * and a lazily built style. Layout and rendering do nothing until an agent is bound through
 * _bindAttachmentAgent, and _destruct unbinds it again. Each pass runs a hook first, then saves
 * the transform and applies the evaluated style before calling the subclass drawing hook, and
 * restores the transform afterward. The style is cached after its first build and is discarded
 * whenever a custom style is applied.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    internal abstract class AnnotationShape2<T> : IAnnotation, IInterfaceQuery where T : IInterpolable {

        private double _xOffset;
        private double _yOffset;
        /// <summary>
        /// Cached result of _annotationStyle; null means it must be rebuilt on the next request.
        /// </summary>
        private IStyle2 _evaluatedStyle;
        private IStyle2 _customStyle;
        private IAttachmentAgent _agent;
        /// <summary>
        /// Null after construction; subclasses assign it, and _getTransformInfo exposes it.
        /// </summary>
        protected IInterpolable transformInfo;

        public AnnotationShape2() : base() {
            _xOffset = 0;
            _yOffset = 0;
            transformInfo = null;
        }

        public abstract IAnnotation _clone();

        public virtual bool _containStroke(IPoint point) {
            return false;
        }

        public virtual bool _contain(IPoint point) {
            return false;
        }

        public virtual IAttachmentAgent Bind(IAttachmentAgentFactory agentFactory) {
            return null;
        }

        public IAttachmentAgent _attachmentAgent() {
            return _agent;
        }

        public void _bindAttachmentAgent(IAttachmentAgent agent) {
            _agent = agent;
        }

        /// <summary>
        /// Clearing the agent turns later _layout and _render calls into no-ops.
        /// </summary>
        public void _destruct() {
            _agent = null;
        }

        protected virtual void OnLayout(IRenderSurface ctx, IRenderState ri) {
        }

        protected virtual void OnLayoutAttached(IRenderSurface ctx, IAttachmentAgent agent, IRenderState ri) {
        }

        protected virtual void OnRenderOverlay(IRenderSurface ctx, IRenderState ri) {
        }

        /// <summary>
        /// OnLayout runs outside the saved transform, while OnLayoutAttached runs with the
        /// annotation style applied and receives the bound agent.
        /// </summary>
        public void _layout(IRenderSurface ctx, IRenderState ri) {
            if (_agent != null) {
                OnLayout(ctx, ri);
                ctx.beginTransform();
                StyleBuilder._applyAllStyle(ctx, _annotationStyle());
                ApplyClip(ctx);
                OnLayoutAttached(ctx, _agent, ri);
                ctx.restoreTransform();
            }
        }

        protected virtual void OnPreRender(IRenderSurface ctx, IRenderState ri) {
        }

        public virtual void _render(IRenderSurface ctx, IRenderState ri) {
            // Skipped during a label pass, when ri._renderLabel is true. OnPostRender runs after
            // restoreTransform, so it works outside the saved transform.
            if (_agent != null && !ri._renderLabel) {
                OnPreRender(ctx, ri);
                ctx.beginTransform();
                StyleBuilder._applyAllStyle(ctx, _annotationStyle());
                ApplyClip(ctx);
                OnRenderOverlay(ctx, ri);
                ctx.restoreTransform();
                OnPostRender(ctx, ri);
            }
        }

        protected virtual void OnPostRender(IRenderSurface ctx, IRenderState ri) {
        }

        public double xOffset { get { return _xOffset; } set { _xOffset = value; } }

        public double yOffset { get { return _yOffset; } set { _yOffset = value; } }

        /// <summary>
        /// Returns null when the position is missing or either coordinate is NaN. Null directions
        /// default to Vector2D2.horizon() and Vector2D2.vertical().
        /// </summary>
        protected IPoint ResolveEndPoint(IPoint _pos, Vector2D2 _horizonDirection, Vector2D2 _verticalDirection) {
            if (_pos != null && !DoubleHelper.isNaN(_pos.X) && !DoubleHelper.isNaN(_pos.Y)) {
                _horizonDirection = _horizonDirection != null ? _horizonDirection : Vector2D2.horizon();
                _verticalDirection = _verticalDirection != null ? _verticalDirection : Vector2D2.vertical();
                // Moves by xOffset along the horizontal direction first, then by yOffset along the
                // vertical direction from that intermediate point.
                return Vector2D2.endPoint(Vector2D2.endPoint(_pos, _horizonDirection, xOffset), _verticalDirection, yOffset);
            }
            return null;
        }

        protected IStyle2 GetDefaultStyle() {
            return null;
        }

        protected IStyle2 GetCustomStyle() {
            return _customStyle;
        }

        /// <summary>
        /// Resetting the cache forces the next _annotationStyle call to merge in the new custom
        /// style.
        /// </summary>
        public void _applyCustomStyle(IStyle2 _style) {
            _customStyle = _style;
            _evaluatedStyle = null;
        }

        public virtual IStyle2 _annotationStyle() {
            // Because GetDefaultStyle returns null here, the base is a style with every field
            // unset. The custom style is then overlaid on it and the result is cached.
            if (_evaluatedStyle == null) {
                IStyle2 theme = GetDefaultStyle() != null ? GetDefaultStyle() : StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
                StyleBuilder._applyAllStyle(theme, GetCustomStyle());
                _evaluatedStyle = theme;
            }
            return _evaluatedStyle;
        }

        protected void ApplyClip(IRenderSurface _ctx) {
        }

        public virtual IInterfaceQuery queryInterface(string _name) {
            return null;
        }

        public IInterpolable _getTransformInfo() {
            return transformInfo;
        }

    }
}
