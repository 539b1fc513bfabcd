/*
 * Chart label element that wraps a content item and derives its on-screen rotated shape from a
 * transform matrix, caching the result. A layout pass (_layoutLabel) lays out the content, clears
 * the shape cache and builds an optional connecting-line style that CreateStrokeStyle later
 * returns. _render draws only when attached, label rendering is enabled and the element is
 * visible, while _hitTest, _shape and _translate all go through the same cached shape or transform
 * info.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	#nullable enable

	internal abstract class ChartElementBase<T0> : ContentBox<T0>, IChartElement2, ILabelView, IOverlappable, IShapeView, IView, IInterfaceQuery, IElementView, IChartBinding, ILabelElement where T0 : ChartItemBase
	{
		/// <summary>
		/// Sets defaults: visible, not overlapping, no transform, z-level and z-index zero; the
		/// owner, text provider and annotation style are kept for later calls.
		/// </summary>
		public ChartElementBase(IView owner, ITextProvider func, BackgroundStyle? classStyle)
		: base(null, null, null)
    	{
			_overlap = false;
			visible = true;
			_transform = null;
			_zLevel = 0;
			_zIndex = 0;
			ownerView = owner;
			_valueFunc = func;
			_annotationOption = classStyle;
		}
		/// <summary>
		/// The content is cast to ChartItemBase, so content of another type would make the cast
		/// throw.
		/// </summary>
		public ChartItemBase? _labelShape() {
			return (ChartItemBase)_getContent();
		}
		public IPoint _lineStart() {
			return connectionPoint;
		}
		public IPoint? position
		{
			get
			{
				// The label's position is the center of its rotated shape, or null when no matrix
				// source exists yet.
				var rect = _rectangleShape();
				return rect != null ? rect.center : null;
			}
		}
		public string Text
		{
			get
			{
				return _valueFunc();
			}
		}
		public virtual IElementView? parent { get { return null; } }
		public ElementType ElementType { get { return ElementType.Label; } }
		
		/// <summary>
		/// Rebuilds the shape only when the matrix values change, using their joined string as the
		/// key; for example, values 1,0,0,1,5,5 give the key "100155", and an identical matrix on
		/// the next call reuses _shapeCache.
		/// </summary>
		public RotatedShape? _rectangleShape() {
			if(MatrixSource != null) {
				var key = _matrixIdentify(MatrixSource);
				if(key != _matrixCache)
				{
					_matrixCache = key;
					_shapeCache = _toShape();
				}
				return _shapeCache;
			}
			return null;
		}
		/// <summary>
		/// Builds a line style only when an annotation option was given, starting from an empty
		/// style, the subclass stroke color and then the option's line settings.
		/// </summary>
		private void _annotationLineStyle()
		{
			var annotationStyle = _annotationOption;
			if (annotationStyle == null)
				return;
		
			var style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
			style.stroke = BuildStroke();
			ChartOptionConverter._applyLineStyleFromStyleOption(style, annotationStyle);
			
			_cache = style;
		}
		private IStyle2? _cache;
		
		protected virtual IColor? BuildStroke() => null;
		
		protected override IStyle2? CreateStrokeStyle()
		{
			return _cache;
		}
		
		public virtual void _layoutLabel(IRenderSurface rc, IRenderState ve) {
			_layout(rc, ve);
			// Clearing the key makes the next _rectangleShape call rebuild the shape from the new
			// layout instead of returning a stale one.
			_matrixCache = null;
			_annotationLineStyle();
			// A connecting line is turned on only when a line style was built.
			if(_cache != null) {
				showConnectingLine = true;
			}
		}
		
		public override void _render(IRenderSurface rc, IRenderState ve) {
			var parent = _attachmentAgent();
			if(parent == null) return;
			if(ve._renderLabel == false) return;
			if(_isVisible() == false) return;
		
			OnPreRender(rc, ve);
			// The begin/restore pair keeps the label's styles and clip from leaking into later
			// drawing.
			rc.beginTransform();
			StyleBuilder._applyAllStyle(rc, _annotationStyle());
			ApplyClip(rc);
			OnRenderOverlay(rc, ve);
			rc.restoreTransform();
			OnPostRender(rc, ve);
		}
		
		/// <summary>
		/// Matches only on the same z-level and a contained point; a null predicate accepts every
		/// hit, otherwise the predicate can veto it.
		/// </summary>
		public PlotElementInfo? _hitTest(IPoint center, int zLevel, IPredicate<PlotElementInfo>? predicate) {
			if(_zLevel != zLevel)
				return null;
			if(_contain(center))
			{
				var result = new PlotElementInfo(center, this, this, ElementType.Label, null);
				if(predicate != null && predicate.predicate(result) == false)
					return null;
				return result;
			}
			return null;
		}
		
		public bool visible
		{
			get { return _visible; }
			set { _visible = value; }
		}
		/// <summary>
		/// Joins the matrix values with no separator to form the cache key used by _rectangleShape.
		/// </summary>
		public string _matrixIdentify(IMatrix map) {
			return ArrayExtensions.Join(map.values, "");
		}
		
		public bool _getOverlap() {
			return _overlap;
		}
		
		public void _setOverlap(bool overlap) {
			_overlap = overlap;
		}
		
		/**
		 * Move this element with a (dx, dy) distance.
		 * 
		 * @method _translate
		 * @param {number} dx X distance that this element should move.
		 * @param {number} dy Y distance that this element should move.
		 */
		public void _translate(double dx, double dy) {
			// Does nothing without a matrix source; otherwise shifts the connection point, e.g.
			// (10,20) with dx=3, dy=-5 becomes (13,15), and rebuilds the transform from it.
			if(MatrixSource != null) {
				var matrix = _getMatrixTransformInfo() as IShapeBox;
				var point = matrix!._getConnectionPoint();
				matrix._setConnectionPoint(point.X + dx, point.Y + dy);
				BuildTransformMatrix(matrix);
			}
		}
		
		/**
		 * Gets the bounds of this label.
		 * 
		 * @method _shape
		 * @returns {IShape} The bounds of this label.
		 */
		public IShape _shape() {
			// Without a matrix source a zero-sized shape at the origin is returned instead of
			// null.
			var defaultV = new RotatedShape(0, 0, 0, 0, 0);
			var rect = _rectangleShape();
			return rect ?? defaultV;
		}

		public IMatrix? _transform { get; set; }

		public bool _visible { get; set; }

		public int _zLevel { get; set; }

		public int _zIndex { get; set; }
		
		protected readonly IView ownerView;
		
		private readonly ITextProvider _valueFunc;
		
		private string? _matrixCache;
		
		private RotatedShape? _shapeCache;
		private readonly BackgroundStyle? _annotationOption;
		private bool _overlap;
		
		public IView _getOwnerView() => ownerView;
		public virtual bool _isVisible() {
			return this.visible;
		}
		public override IInterfaceQuery? queryInterface(string name)
		{
			// Answers this one interface identifier with the element itself and defers every other
			// name to the base class.
			if(name == "ifaedb1fabc67b43b7fe25aea3c72698f937aca79c98c09b7e2d24c8a025c7263f")
				return this;
			
			return base.queryInterface(name);
		}
	}

	internal class ChartLabelElement : SeriesPointItem<ChartItemBase>
	{
		public ChartLabelElement(IChartPointView point, BackgroundStyle style)
		: base(point, style)
		{
		}
	}
}
