/*
 * Draws an axis title as a text block that can be rotated, and reports its size, bounds and hit
 * area. The owning axis view supplies the title text and several layers of options. GetTextStyle,
 * GetOverflow and GetAlignment merge those layers, and they are read only once, when _textView
 * first builds the ChartTextView that keeps them. A caller sets the angle and, for rotation, the
 * text location, then measures, lays out and renders. _rectangle, _rotatedRectangle, _hitTest and
 * _translate all work from the text view's laid-out rectangle.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using System.Collections.Generic;

	internal class ChartTitleElement : ChartElement3<IAxisView>, IAxisTitleView, IView, IInterfaceQuery, IShapeView, IHoverable, IElementView, IChartBinding, IHoverable2, IShapeContainer
	{
		/// <summary>
		/// Backs hover and _isHover; _updateHover stores it and has no other effect.
		/// </summary>
		private bool isHover;

		private PaddingOption3 padding;
		private ITextView textView;
		/// <summary>
		/// Null means no rotation: GetRotatedSize returns sizes unchanged, and RenderContent clears
		/// the transform.
		/// </summary>
		private System.Double? textAngle = null;
		private IPoint textLocation;
		private IStyle2 textStyle;
		/// <summary>
		/// Holds the result of the latest _measure call.
		/// </summary>
		protected IMeasureInfo measureResult = null;

		public ChartTitleElement(IAxisView owner) : base(owner)
		{
			// InitializePadding is virtual, so a subclass override runs before that subclass's
			// constructor body. It reads GetOwner(), which base(owner) has already set.
			this.InitializePadding();
			return;
		}

		public bool hover
		{
			get
			{
				return this._isHover();
			}
			set
			{
				this._updateHover(value);
				return;
			}
		}

		protected virtual GrapeCity.DataVisualization.Options.HAlign DefaultHorizontalAlign()
		{
			return (GrapeCity.DataVisualization.Options.HAlign)ChartDataLoader.GetIntValue(1);
		}

		protected virtual GrapeCity.DataVisualization.Options.VAlign DefaultVerticalAlign()
		{
			return (GrapeCity.DataVisualization.Options.VAlign)ChartDataLoader.GetIntValue(1);
		}

		/// <summary>
		/// Built once and cached, so later option changes are not seen. The four layers are applied
		/// in order, from the config-wide style through the plot area and axis text styles to the
		/// title style.
		/// </summary>
		private IStyle2 GetTextStyle()
		{
			if (this.textStyle == null)
			{
				System.Double? unset = default(System.Nullable<System.Double>);
				IStyle2 style = StyleBuilder._buildStyle(unset, null, unset, null, unset, null, default(System.Nullable<System.Boolean>));
				ChartOptionConverter._applyTextStyleOption(style, this.GetOwner()._getCoordinateSystemView()._getDefinition()._getDvConfigOption().textStyle);
				ChartOptionConverter._applyTextStyleOption(style, this.GetOwner()._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().textStyle);
				ChartOptionConverter._applyTextStyleOption(style, this.GetOwner()._getDefinition()._option.textStyle);
				ChartOptionConverter._applyTextStyleOption(style, this.GetOwner()._getDefinition()._option.titleStyle);
				this.textStyle = style;
			}
			return this.textStyle;
		}

		/// <summary>
		/// Searches in the reverse order of GetTextStyle: title style, axis text style, plot area,
		/// config. The first layer with a value wins, and DefaultOverflow is used when none has
		/// one.
		/// </summary>
		private GrapeCity.DataVisualization.Options.TextOverflow GetOverflow()
		{
			System.Nullable<GrapeCity.DataVisualization.Options.TextOverflow> overflow = this.GetOwner()._getDefinition()._option.titleStyle.overflow;

			if (!overflow.HasValue)
			{
				overflow = this.GetOwner()._getDefinition()._option.textStyle.overflow;
			}
			if (!overflow.HasValue)
			{
				overflow = this.GetOwner()._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().textStyle.overflow;
			}
			if (!overflow.HasValue)
			{
				overflow = this.GetOwner()._getCoordinateSystemView()._getDefinition()._getDvConfigOption().textStyle.overflow;
			}
			return EnumHelpers._toNonNullEnum<GrapeCity.DataVisualization.Options.TextOverflow>(overflow, this.DefaultOverflow());
		}

		protected virtual GrapeCity.DataVisualization.Options.TextOverflow DefaultOverflow()
		{
			return (GrapeCity.DataVisualization.Options.TextOverflow)ChartDataLoader.GetIntValue(0);
		}

		/// <summary>
		/// Same lookup order as GetOverflow, but with no default: null is passed on to the text
		/// view as is.
		/// </summary>
		private System.Nullable<GrapeCity.DataVisualization.Options.HAlign> GetAlignment()
		{
			System.Nullable<GrapeCity.DataVisualization.Options.HAlign> alignment = this.GetOwner()._getDefinition()._option.titleStyle.alignment;

			if (!alignment.HasValue)
			{
				alignment = this.GetOwner()._getDefinition()._option.textStyle.alignment;
			}
			if (!alignment.HasValue)
			{
				alignment = this.GetOwner()._getCoordinateSystemView()._getDefinition()._getPlotAreaOption().textStyle.alignment;
			}
			if (!alignment.HasValue)
			{
				alignment = this.GetOwner()._getCoordinateSystemView()._getDefinition()._getDvConfigOption().textStyle.alignment;
			}
			return alignment;
		}

		/// <summary>
		/// Created lazily on first use, and it captures the padding, overflow, style and alignment
		/// read at that moment. A SetPadding call made later is not passed to a view that already
		/// exists.
		/// </summary>
		public ITextView _textView()
		{
			if (this.textView == null)
			{
				this.textView = new ChartTextView(this, this.GetOwner()._title(), this.GetOverflow(), this.GetPadding(), this.DefaultHorizontalAlign(), this.DefaultVerticalAlign(), this.GetTextStyle(), null, this.GetAlignment(), null);
			}
			return this.textView;
		}

		public System.Double? _getTextAngle()
		{
			return this.textAngle;
		}

		public void _setTextAngle(System.Nullable<System.Double> angle)
		{
			this.textAngle = angle;
			return;
		}

		public IPoint _getTextLocation()
		{
			return this.textLocation;
		}

		public void _setTextLocation(IPoint location)
		{
			this.textLocation = location;
			return;
		}

		/// <summary>
		/// Returns the axis-aligned box around the four rotated corners. For example, corners
		/// (0,0), (10,5), (5,15) and (-5,10) give left -5, right 10, top 0 and bottom 15, so the
		/// result is Rectangle(-5, 0, 15, 15).
		/// </summary>
		public virtual IRectangle _rectangle()
		{
			RotatedShape rotated = this._rotatedRectangle();
			double left = MathHelper.min(rotated.leftTop.X, rotated.rightTop.X, rotated.rightBottom.X, rotated.leftBottom.X);
			double right = MathHelper.max(rotated.leftTop.X, rotated.rightTop.X, rotated.rightBottom.X, rotated.leftBottom.X);
			double top = MathHelper.min(rotated.leftTop.Y, rotated.rightTop.Y, rotated.rightBottom.Y, rotated.leftBottom.Y);
			double bottom = MathHelper.max(rotated.leftTop.Y, rotated.rightTop.Y, rotated.rightBottom.Y, rotated.leftBottom.Y);
			return new Rectangle(left, top, right - left, bottom - top);
		}

		/// <summary>
		/// Rotates the laid-out text rectangle about its own centre, with the angle converted from
		/// degrees. A fallback value from the loader is used when no angle is set.
		/// </summary>
		public RotatedShape _rotatedRectangle()
		{
			IRectangle rect = this._textView()._getRectangle();
			double angle = this._getTextAngle().HasValue ? this._getTextAngle().Value : ChartDataLoader.GetDoubleValue(0);
			return new RotatedShape(rect.center.X, rect.center.Y, rect.width, rect.height, MathHelpers._degreeToRadian(angle));
		}

		protected PaddingOption3 GetPadding()
		{
			return this.padding;
		}

		protected void SetPadding(PaddingOption3 value)
		{
			this.padding = value;
			return;
		}

		/// <summary>
		/// Uses the title style's padding object when there is one. Otherwise it builds one with
		/// left and right from a loader value and top and bottom from the definition's default
		/// title padding, all of the same value type.
		/// </summary>
		protected virtual void InitializePadding()
		{
			if (this.GetOwner()._getDefinition()._option.titleStyle.padding == null)
			{
				System.Nullable<System.Text.Json.JsonElement> json = default(System.Nullable<System.Text.Json.JsonElement>);
				MarginOptions defaultPadding = new MarginOptions(json, default(System.Nullable<System.Boolean>));
				defaultPadding.left = new LengthValue(json, default(System.Nullable<System.Boolean>))
				{
					type = (GrapeCity.DataVisualization.Options.ValueOptionType)ChartDataLoader.GetIntValue(14),
					value = ChartDataLoader.GetDoubleValue(0)
				};
				defaultPadding.right = new LengthValue(json, default(System.Nullable<System.Boolean>))
				{
					type = (GrapeCity.DataVisualization.Options.ValueOptionType)ChartDataLoader.GetIntValue(14),
					value = ChartDataLoader.GetDoubleValue(0)
				};
				defaultPadding.top = new LengthValue(json, default(System.Nullable<System.Boolean>))
				{
					type = (GrapeCity.DataVisualization.Options.ValueOptionType)ChartDataLoader.GetIntValue(14),
					value = this.GetOwner()._getDefinition()._getDefaultTitlePadding()
				};
				defaultPadding.bottom = new LengthValue(json, default(System.Nullable<System.Boolean>))
				{
					type = (GrapeCity.DataVisualization.Options.ValueOptionType)ChartDataLoader.GetIntValue(14),
					value = this.GetOwner()._getDefinition()._getDefaultTitlePadding()
				};
				this.SetPadding(defaultPadding);
				return;
			}
			this.SetPadding(this.GetOwner()._getDefinition()._option.titleStyle.padding);
		}

		protected IAxisView GetOwner()
		{
			return this.Owner;
		}

		/// <summary>
		/// Returns the bounding size of a rotated box. At 90°, 100x20 becomes 20x100. At 30° (sin
		/// 0.5, cos 0.866), the width is 100·0.866 + 20·0.5 = 96.6 and the height is 100·0.5 +
		/// 20·0.866 = 67.3.
		/// </summary>
		private ISize GetRotatedSize(ISize size, System.Double? angle)
		{
			if (!angle.HasValue || angle.Value == ChartDataLoader.GetDoubleValue(0))
			{
				return size;
			}
			double radians = MathHelpers._degreeToRadian(angle.Value);
			double height = size.width * MathHelper.abs(MathHelper.sin(radians)) + size.height * MathHelper.abs(MathHelper.cos(radians));
			return new RegionSize(size.width * MathHelper.abs(MathHelper.cos(radians)) + size.height * MathHelper.abs(MathHelper.sin(radians)), height);
		}

		public override bool _isVisible()
		{
			// The title is hidden when the owner's position equals its type's default value.
			if (this.Owner.position == default)
			{
				return false;
			}
			return base._isVisible();
		}

		public IMeasureInfo _measure(IRenderSurface context, ISize availableSize)
		{
			System.Double? angle = this._getTextAngle();
			// The available size is passed through the same rotation before the text is measured
			// unrotated. The measured size is then rotated, so the reported size covers the
			// rotated block.
			if (availableSize != null)
			{
				availableSize = this.GetRotatedSize(availableSize, angle);
			}
			ISize size = this._textView()._measure(context, availableSize).Size;
			size = this.GetRotatedSize(size, angle);
			this.measureResult = new MeasureResult(size);
			return this.measureResult;
		}

		public virtual void _layout(IRenderSurface context, IRectangle bounds, IRenderState state)
		{
			this._textView()._layout(context, bounds, state);
			return;
		}

		protected override void RenderContent(IRenderSurface context, IRenderState state)
		{
			System.Double? angle = this._getTextAngle();
			IPoint location = this._getTextLocation();

			// Rotation around the text location needs an angle, an angle different from the loader
			// value and a location. In every other case the transform is cleared, so a rotation
			// from an earlier render does not stay on the view.
			if (angle.HasValue && angle.Value != ChartDataLoader.GetDoubleValue(0) && location != null)
			{
				IMatrix matrix = PointTransforms._buildRotateMatrix(MathHelpers._degreeToRadian(angle.Value), location);
				this._textView()._transform = matrix;
			}
			else
			{
				this._textView()._transform = null;
			}
			this._textView()._render(context, state);
		}

		public override PlotElementInfo _hitTest(IPoint point, System.Int32 zLevel, IPredicate<PlotElementInfo> predicate)
		{
			// Only answers at its own z level; any other level gets null at once.
			if (this._zLevel != zLevel)
			{
				return null;
			}
			RotatedShape shape = this._rotatedRectangle();
			if (shape != null && GeometryUtils._shapeContainsPoint(shape, point))
			{
				PlotElementInfo info = new PlotElementInfo(point, this, this, (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(125), null);
				// A match that the predicate rejects returns null without asking the base, so
				// nothing under the title is reported for that point.
				if (predicate != null && !predicate.predicate(info))
				{
					return null;
				}
				return info;
			}
			return base._hitTest(point, zLevel, predicate);
		}

		/// <summary>
		/// Shifts the text view's rectangle in place without running layout again. Later bounds and
		/// hit tests use the moved position.
		/// </summary>
		public void _translate(System.Double dx, System.Double dy)
		{
			IRectangle rect = this._textView()._getRectangle();
			rect.Left = rect.Left + dx;
			rect.Top = rect.Top + dy;
			return;
		}

		public IShape _shape()
		{
			return this._rotatedRectangle();
		}

		public bool _isHover()
		{
			return this.isHover;
		}

		public void _updateHover(System.Boolean value)
		{
			if (this.isHover != value)
			{
				this.isHover = value;
			}
			return;
		}

		public GrapeCity.DataVisualization.Options.ElementType ElementType
		{
			get
			{
				return (GrapeCity.DataVisualization.Options.ElementType)ChartDataLoader.GetIntValue(125);
			}
		}

		public IElementView parent
		{
			get
			{
				return this.GetOwner();
			}
		}

		public List<IShape> shapes
		{
			get
			{
				// Creates a new single-item list on each call, holding the rotated rectangle.
				return new List<IShape> {this._shape()};
			}
		}

		public override IInterfaceQuery queryInterface(System.String name)
		{
			// These two names are answered with the title itself; every other name goes to the
			// base.
			if (name == "IChartElement" || name == "IChartRectLabel")
			{
				return this;
			}
			return base.queryInterface(name);
		}
	}
}
