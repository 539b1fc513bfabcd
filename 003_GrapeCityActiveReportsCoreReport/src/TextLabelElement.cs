/*
 * Text label drawn over a balloon-shaped background path, with measured text and a transform
 * between label space and path space. _refresh measures the text, stores a bounding box widened or
 * heightened so oversized text stays centered, and builds a scale-and-translate matrix from the
 * balloon path's bounds to the label size plus its inverse. Draw fills the background path through
 * that matrix and writes the text centered on a fixed point, while _contain tests the box first
 * and then maps the point back with the inverse matrix for the base hit paths. A dirty flag set by
 * construction and by text changes makes _renderRefresh rerun _refresh only when needed, so
 * refresh must run before Draw or hit tests give results.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	#nullable enable

	internal class TextLabelElement : HitTestableShape, ChartItemBase, IShapeGeometry
	{
		/// <summary>
		/// Shared default styles, built lazily once for all instances and cloned before any
		/// per-label option is applied, so the shared copies are never modified.
		/// </summary>
		private static IStyle2? _backgroundDefaultStyle;
		private static IStyle2? _textDefaultStyle;

		private TextMeasureCache? _measureCache;
		private string? _textContent_;
		private ISize? _size__;
		private IRectangle? _boxCache;
		private IMatrix? _pathDescriptor0;
		private IMatrix? _pathDescriptor_;
		private bool _transformNeeded;

		/// <summary>
		/// Synchronized on the type, so concurrent first calls build the default style only once.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private static IStyle2 _getBackgroundDefaultStyle()
		{
			if(_backgroundDefaultStyle == null)
			{
				_backgroundDefaultStyle = StyleBuilder._buildStyle(null, TextResources.DecodeText("", 60984), null, TextResources.DecodeText("", 62620), 0, null, false);
			}
			return _backgroundDefaultStyle;
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		private static IStyle2 _getTextDefaultStyle()
		{
			if(_textDefaultStyle == null)
			{
				var style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
				style.textFill = TextResources.DecodeText("", 59804);
				style.fontSize = TextResources.DecodeText("", 61673);
				_textDefaultStyle = style;
			}
			return _textDefaultStyle;
		}

		public TextStyle? textStyle { get; set; }
		public BackgroundStyle? backgroundStyle { get; set; }
		public TextLabelElement(string text)
    	: base()
		{
			_measureCache = null;
			_textContent_ = text;
			// A new label starts dirty so the first _renderRefresh lays it out.
			_transformNeeded = true;
		}
		public string? _getText() {
			return _textContent_;
		}
		
		/**
		 * Overwrite data currently stored in this object
		 * 
		 * @method _setText
		 * @param {string} text text to display
		 */
		public void _setText(string? text) {
			// Setting the same text again keeps the cached layout; only a real change marks it
			// dirty.
			if(_textContent_ != text)
			{
				_textContent_ = text;
				MarkForRefresh(); // dirty
			}
		}
		
		protected void MarkForRefresh() {
			_transformNeeded = true;
		}
		
		/// <summary>
		/// A new path is built on each call and becomes the shape that base hit testing checks.
		/// </summary>
		protected override List<IPath> GetHitPoints()
		{
			var path = ChartPathBuilder._defaultPathBuilder!._buildPathFromExpression(TextResources.DecodeText("", 57754));
			return new List<IPath>(){path};
		}
		
		private IStyle2 _buildStyle()
		{
			var style = ShapeStyleCloner._styleCloneMaker._cloneOf(_getTextDefaultStyle());
			ChartOptionConverter._applyTextStyleOption(style, textStyle);
			return style;
		}
		
		private IStyle2 _buildBackgroundStyle()
		{
			var style = ShapeStyleCloner._styleCloneMaker._cloneOf(_getBackgroundDefaultStyle());
			ChartOptionConverter._applyDataLabelStyleFromStyleOption(style, backgroundStyle);
			return style;
		}
		
		public override IRectangle? GetBox() {
			return _boxCache;
		}

		public override IPoint? _junction(IMatrix map, PointAttachmentInfo attachment) {
			// Before the first refresh there is no box, so no junction point exists; afterwards
			// the label's bottom-center point is mapped through the given matrix.
			if(_boxCache==null)
				return null;
			return PointTransforms._transformPoint(
				map, 
				new Point2D(_width() / 2, _height()),
				null);
		}
		
		protected ITextMetricsResult MeasureText(IRenderSurface context, string text, double width, TextOverflow overflow) {
			// The measure cache is created on first use and reused for later measurements.
			if(_measureCache==null)
				_measureCache = new TextMeasureCache();
			return _measureCache.measureMultiLineString(context, text, width, overflow, null);
		}
		

		public override void _renderRefresh(IRenderSurface context) {
			// refresh only when text or layout has changed
			if(_transformNeeded)
				_refresh(context);
				
			// The flag is cleared even when no refresh ran, leaving the cached layout in place
			// until the next change.
			_transformNeeded = false;
		}
		
		public override void _refresh(IRenderSurface context) {
			context.beginTransform();

			StyleBuilder._applyAllStyle(context, _buildStyle());

			var labelAnnotation = MeasureText(context, _textContent_!, ChartDataLoader.GetDoubleValue(39), TextOverflow.WordWrap);

			_size__ = labelAnnotation.Size.clone();

			var width = _width();
			var height = _height();

			IRectangle box1 = new Rectangle(0, 0, width, height);

			// Oversized text grows the box symmetrically; for example, with a nominal width of 40
			// and text 60 wide, Left moves by -10 and width becomes 60, keeping the text centered
			// on the label.
			if(labelAnnotation.Size.width > width) {
				box1.Left -= (labelAnnotation.Size.width - width) / 2;
				box1.width = labelAnnotation.Size.width;
			}

			if(labelAnnotation.Size.height > height) {
				box1.Top -= (labelAnnotation.Size.height - height) / 2;
				box1.height = labelAnnotation.Size.height;
			}

			_boxCache = box1;

			var balloonBBox = _balloonBBox();
			// Scale factors fit the balloon path to the label size; a path bounds width of 20 and
			// a label width of 40 give a horizontal scale of 2.
			var _scalingX = _width() / balloonBBox.width;
			var _scalingY = _height() / balloonBBox.height;

			var _pathDescriptor = new Matrix(null);
			_pathDescriptor.scale(_scalingX, _scalingY);
			_pathDescriptor.translate(
				-1 * balloonBBox.Left, 
				-1 * balloonBBox.Top
			);

			_pathDescriptor0 = _pathDescriptor;
			// The inverse matrix is kept so _contain can map screen points back into path
			// coordinates.
			_pathDescriptor_ = _pathDescriptor.invert();

			context.restoreTransform();
			
			_transformNeeded = false;
		}
		private double _width() {
			return ChartDataLoader.GetDoubleValue(45);
		}
		private double _height() {
			return ChartDataLoader.GetDoubleValue(46);
		}
		private IPoint _textCenter() {
			return new Point2D(ChartDataLoader.GetDoubleValue(47), ChartDataLoader.GetDoubleValue(47));
		}
		
		private IRectangle _balloonBBox() {
			var dataBBox = ChartShapePaths.PathBalloonBBox;
			return new Rectangle(
				ArrayExtensions.Get<double>(dataBBox, 0), 
				ArrayExtensions.Get<double>(dataBBox, 1), 
				ArrayExtensions.Get<double>(dataBBox, 2), 
				ArrayExtensions.Get<double>(dataBBox, 3)
			);
		}
		
		public override void Draw(IRenderSurface context) {
			// Nothing is drawn until _refresh has built the matrix; the same call also sets
			// _size__, so the later null-forgiving use holds.
			if(_pathDescriptor0 == null) 
				return;

			context.beginTransform();

			StyleBuilder._applyAllStyle(context, _buildBackgroundStyle());

			var path = ChartPathBuilder._defaultPathBuilder!._buildPathFromExpression(TextResources.DecodeText("", 59539));

			context.drawPath(path, PathFillType.Nonzero, LineCap.Butt, LineJoin.Round, null, _pathDescriptor0);
			
			context.restoreTransform();

			var textCenter = _textCenter();
			var size = _size__!;

			// The text rectangle has the measured size and is centered on _textCenter, whose two
			// coordinates come from the same stored value.
			var rect = new Rectangle(
				textCenter.X - size.width/2, 
				textCenter.Y - size.height/2, 
				size.width, 
				size.height
			);

			context.beginTransform();

			StyleBuilder._applyAllStyle(context, _buildStyle());
			
			context.drawMultiLineString(_textContent_!, rect, TextOverflow.WordWrap, HAlign.Left, null, null, null);

			context.restoreTransform();
		}
		
		public override bool _contain(IPoint p) {
			var box = GetBox();
			// Box test is half-open: left and top edges count as inside, right and bottom edges do
			// not.
			if(box == null || p.X < box.Left)
				return false;
			if(p.X >= box.right)
				return false;
			if(p.Y < box.Top)
				return false;
			if(p.Y >= box.bottom)
				return false;
			
			// Points inside the box are moved into path space so the base class can test them
			// against the hit paths.
			p = PointTransforms._transformPoint(_pathDescriptor_, p, null);
			return base._contain(p);
		}
	}
}
