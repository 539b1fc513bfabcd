/*
 * Lays out and draws a single axis label whose text comes from its label option, and hides it when
 * that text is null or empty. Text, overflow, alignment and style go into a text view that is
 * built once and cached, with each setting falling back from the label to the axis, plot area and
 * chart-wide options. MeasureContent reports the rotated bounding box of the text. LayoutChildren
 * picks an anchor point and stores it together with the angle. DrawOverlay and hit-testing read
 * that stored angle and location, so both depend on layout having run first.
 */
using System;
using DvOption = GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ChartTextLabel : ChartElement4<IAxisView>, IAxisOptionView, IShapeView, IView, IInterfaceQuery, ILayoutable, IElementView, IChartBinding
	{
		private readonly ILabelOption _labelOption;
		private ITextView _textViewItem;
		private double? _textAngle;
		private IPoint _textLocation;
		private IStyle2 _textStyle;
		public DvOption.ElementType ElementType => DvOption.ElementType.Label;
		public IElementView parent => GetChartView();
		public ChartTextLabel(IAxisView a, ILabelOption b) : base(a)
		{
			_labelOption = b;
			// Null or empty text hides the label from the start; nothing in this class sets it
			// visible again.
			if (b.text == null || b.text == "") { _visible = false; }
		}
		public ILabelOption _getOption()
		{
			return _labelOption;
		}
		protected override PaddingOption3 GetPadding()
		{
			return _getOption().textStyle.padding;
		}
		protected DvOption.HAlign ResolveHAlign()
		{
			return DvOption.HAlign.Center;
		}
		protected DvOption.VAlign ResolveVAlign()
		{
			return DvOption.VAlign.Middle;
		}
		private IStyle2 BuildTextStyle()
		{
			// Built once and cached, so later option changes are not seen. Text-style layers go
			// from chart-wide to plot area, axis and label, then the default border, then the
			// style layers in the same order, all onto one style object.
			if (_textStyle == null)
			{
				double? d = null;
				IStyle2 a = StyleBuilder._buildStyle(d, null, d, null, d, null, null);
				IAxisDefinition b = GetChartView()._getDefinition();
				ICoordinateSystemDefinition c = GetChartView()._getCoordinateSystemView()._getDefinition();
				ChartOptionConverter._applyTextStyleOption(a, c._getDvConfigOption().textStyle);
				ChartOptionConverter._applyTextStyleOption(a, c._getPlotAreaOption().textStyle);
				ChartOptionConverter._applyTextStyleOption(a, b._option.textStyle);
				ChartOptionConverter._applyTextStyleOption(a, _getOption().textStyle);
				StyleBuilder._applyStyle(a, BorderStyles._defaultBorderStyle());
				ChartOptionConverter._applyStyleOption(a, c._getDvConfigOption().style);
				ChartOptionConverter._applyStyleOption(a, c._getPlotAreaOption().style);
				ChartOptionConverter._applyStyleOption(a, b._option.style);
				ChartOptionConverter._applyStyleOption(a, _getOption().style);
				_textStyle = a;
			}
			return _textStyle;
		}
		private DvOption.TextOverflow ResolveTextOverflow()
		{
			var a = _getOption().textStyle.overflow;
			// Overflow is looked up on the label, then the axis, plot area and chart-wide options,
			// and becomes None when all four are null.
			if (a == null)
			{
				a = GetChartView()._getDefinition()._option.textStyle.overflow;
			}
			if (a == null)
			{
				a = GetChartView()._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().textStyle.overflow;
			}
			if (a == null)
			{
				a = GetChartView()._getCoordinateSystemView()._getDefinition()._getDvConfigOption().textStyle.overflow;
			}
			return EnumHelpers._toNonNullEnum(a, DvOption.TextOverflow.None);
		}
		private DvOption.HAlign? ResolveTextAlignment()
		{
			var a = _getOption().textStyle.alignment;
			if (a == null)
			{
				a = GetChartView()._getDefinition()._option.textStyle.alignment;
			}
			if (a == null)
			{
				a = GetChartView()._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().textStyle.alignment;
			}
			if (a == null)
			{
				a = GetChartView()._getCoordinateSystemView()._getDefinition()._getDvConfigOption().textStyle.alignment;
			}
			// Same lookup order as overflow, but a null result stays null and is passed to the
			// text view as is.
			return a;
		}
		public ITextView _textView()
		{
			if (_textViewItem == null)
			{
				// The first call fixes text, overflow, alignment and style for the life of the
				// label.
				_textViewItem = new ChartTextView(this, _labelOption.text, ResolveTextOverflow(), null, ResolveHAlign(), ResolveVAlign(), BuildTextStyle(), null, ResolveTextAlignment(), null);
			}
			return _textViewItem;
		}
		public double? _getTextAngle()
		{
			return _textAngle;
		}
		public void _setTextAngle(double? a)
		{
			_textAngle = a;
		}
		public IPoint _getTextLocation()
		{
			return _textLocation;
		}
		public void _setTextLocation(IPoint a)
		{
			_textLocation = a;
		}
		protected override string GetGroupName()
		{
			return null;
		}
		protected IAxisView GetChartView()
		{
			return Owner;
		}
		private double GetLabelAngle()
		{
			var a = _getOption().labelAngle;
			// On a horizontal axis the option angle is shifted by -90, so 30 becomes -60, while an
			// unset angle gives 0 rather than -90.
			if (GetChartView()._getDefinition()._orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal)
			{
				return a != null ? a.Value - 90 : 0.0;
			}
			return a ?? 0.0;
		}
		private ISize GetRotatedSize(ISize a, double b)
		{
			// Gives the bounding box of a w by h box rotated b degrees: width w|cos|+h|sin|,
			// height w|sin|+h|cos|; 100x20 at 90 degrees gives 20x100. An angle of exactly 0
			// returns the input unchanged.
			if (b == 0.0) { return a; }
			double c = b * Math.PI / 180;
			double d = a.width * Math.Abs(Math.Sin(c)) + a.height * Math.Abs(Math.Cos(c));
			return new RegionSize(a.width * Math.Abs(Math.Cos(c)) + a.height * Math.Abs(Math.Sin(c)), d);
		}
		protected override IMeasureInfo MeasureContent(IRenderSurface a, ISize b)
		{
			double c = GetLabelAngle();
			// A null available size means unconstrained and is passed through unrotated.
			if (b != null)
			{
				b = GetRotatedSize(b, c);
			}
			var d = _textView()._measure(a, b).Size;
			d = GetRotatedSize(d, c);
			return new MeasureResult(d);
		}
		protected override void LayoutChildren(IRenderSurface a, IRectangle b, IRenderState c)
		{
			// Each hide case returns before storing a location or angle, so earlier values stay.
			if (b.height <= 0 || b.width <= 0) { _visible = false; return; }
			if (GetChartView().position == DvOption.AxisPosition.None) { _visible = false; return; }
			var d = GetChartView()._getDefinition()._option;
			if (d.labels == DvOption.AxisPosition.None) { _visible = false; return; }
			var e = GetChartView()._getDefinition()._orientation == GrapeCity.DataVisualization.Chart.Orientation.Horizontal;
			var f = _textView()._getMeasureInfo().Size;
			ISize g = f.clone();
			// This box uses the raw option angle, not the -90 shifted value from GetLabelAngle.
			if (_getOption().labelAngle != null)
			{
				var h = _getOption().labelAngle.Value * Math.PI / 180;
				var i = f.width * Math.Abs(Math.Sin(h)) + f.height * Math.Abs(Math.Cos(h));
				g = new RegionSize(f.width * Math.Abs(Math.Cos(h)) + f.height * Math.Abs(Math.Sin(h)), i);
			}
			if (e)
			{
				// Anchor sits 35% into the rotated box; the unrotated text rectangle starts a
				// quarter of its size up-left of it. With Left 0, Top 0, g 20x100 and f 100x20,
				// the anchor is (35, 7) and the rectangle starts at (10, 2).
				var j = b.Left + g.height * 0.35;
				var k = b.Top + g.width * 0.35;
				_textView()._layout(a, new Rectangle(j - f.width / 4, k - f.height / 4, f.width, f.height), c);
				_setTextLocation(new Point2D(j, k));
				_setTextAngle(GetLabelAngle());
			}
			else
			{
				// This orientation anchors inward from the right edge instead of the left.
				var l = b.right - g.width * 0.35;
				var m = b.Top + g.height * 0.35;
				_textView()._layout(a, new Rectangle(l - f.width / 4, m - f.height / 4, f.width, f.height), c);
				_setTextAngle(GetLabelAngle());
				_setTextLocation(new Point2D(l, m));
			}
		}
		protected override void DrawOverlay(IRenderSurface a, IRectangle b, IRenderState c)
		{
			var d = _getTextAngle();
			var e = _getTextLocation();
			// The transform is cleared when there is no angle, the angle is zero, or there is no
			// location, so an earlier rotation is not reused.
			if (d != null && d.Value != 0.0 && e != null)
			{
				var f = PointTransforms._buildRotateMatrix(d.Value * Math.PI / 180, e);
				_textView()._transform = f;
			}
			else
			{
				_textView()._transform = null;
			}
			_textView()._render(a, c);
		}
		public void _translate(double a, double b)
		{
			var c = _textView()._getRectangle();
			c.Left += a;
			c.Top += b;
		}
		public IShape _shape()
		{
			return _getRotatedRectangle();
		}
		public RotatedShape _getRotatedRectangle()
		{
			var a = _textView()._getRectangle();
			var b = a.center.X;
			var c = a.center.Y;
			var d = a.width;
			var e = a.height;
			// A null angle becomes 0; otherwise degrees are converted to radians.
			return new RotatedShape(b, c, d, e, _getTextAngle() == null ? 0 : _getTextAngle().Value * Math.PI / 180);
		}
		public override PlotElementInfo _hitTest(IPoint a, int b, IPredicate<PlotElementInfo> c)
		{
			// Only answers at its own z level. A point inside the shape that the predicate rejects
			// returns null instead of falling back to the base.
			if (_zLevel != b) { return null; }
			var d = _getRotatedRectangle();
			if (d != null)
			{
				if (GeometryUtils._shapeContainsPoint(d, a))
				{
					var e = new PlotElementInfo(a, this, this, DvOption.ElementType.Label, null);
					if (c != null)
					{
						if (c != null && c.predicate(e) == false) { return null; }
					}
					return e;
				}
			}
			return base._hitTest(a, b, c);
		}
	}
}
