/*
 * Base for an overlay that owns a list of annotation views supplied by a subclass, and lays out
 * and renders each of them inside one surface transform. It also provides the shared style that
 * annotation views start from. That style is built from the default stroke style, colored with the
 * base color, overridden by the definition's style option and then cached.
 */
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.I.I.I;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class AnnotationOverlayBase3<T0, T1, T2> : OverlayItemBase<T0, T1>, IAnnotationViewDefinition, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding where T0 : IPlotViewBase where T1 : IAnnotationDefinition where T2 : IAnnotationView
    {
		/// <summary>
		/// Filled on the first _annotationStyle call; no member here clears it, so that first
		/// result is returned from then on.
		/// </summary>
		private IStyle2 cachedAnnotationStyle = null;
		private readonly BaseColorProvider baseColorProvider;
		public abstract List<IAnnotationView> _getAnnotationOverlayItemViews();
		public AnnotationOverlayBase3(T0 viewmodel, T1 definition) : base(viewmodel, definition)
		{
			baseColorProvider = new BaseColorProvider(this);
		}
		public string AnnotationType()
		{
			return definition._getAnnotationOverlayOption().type;
		}
		protected bool ShouldApplyPaletteColor()
		{
			var ptle = new AnnotationColorPolicy(this);
			return ptle._shouldApplyColorFromPalette();
		}
		public override void _initializeStyle()
		{
			// The palette color is applied only when AnnotationColorPolicy allows it; otherwise
			// the base color provider is left untouched.
			if(ShouldApplyPaletteColor())
			{
				baseColorProvider._applyPaletteColor();
			}
		}
		protected override IStyle2 CreateDefaultStyle()
		{
			return StyleBuilder._buildStrokeStyle(null, null, ChartDataLoader.GetIntValue(1));
		}
		protected override void LayoutContent(IRenderSurface a, IRenderState b)
		{
			a.beginTransform();
			foreach(var i in _getAnnotationOverlayItemViews())
			{
				i._layout(a, b);
			}
			a.restoreTransform();
		}
		protected override void RenderContent(IRenderSurface a, IRenderState b)
		{
			a.beginTransform();
			// Styles left on the surface are cleared before any item draws.
			StyleBuilder._clearAllStyle(a);
			foreach(var i in _getAnnotationOverlayItemViews())
			{
				i._render(a, b);
			}
			a.restoreTransform();
		}
		public IStyle2 _annotationStyle()
		{
			if(cachedAnnotationStyle == null)
			{
				// Order matters: the base color fill and stroke are set first, so the definition's
				// style option can override them.
				var style = ShapeStyleCloner._styleCloneMaker._cloneOf(this._getDefaultStyle());
				StyleBuilder._applyFill(style, baseColorProvider._baseColor);
				StyleBuilder._applyStroke(style, baseColorProvider._baseColor);
				ChartOptionConverter._applyStyleOption(style, definition._getAnnotationOverlayOption().style);
				cachedAnnotationStyle = style;
			}
			return this.cachedAnnotationStyle;
		}
		public IAnnotationDefinition _getAnnotationOverlayDefinition()
		{
			return (IAnnotationDefinition)definition;
		}
	}
}
