/*
 * Builds and renders the text label for a Sankey node. On first use the label creates one
 * ChartTextView, taking its style, overflow and alignment from the label, plot, plot area and
 * config options of the node's plot, and then measures, moves and renders that view. Subclasses
 * supply the node through GetSankeyItem and do the layout in _layout, where they can set a
 * rotation pivot and an angle. RenderContent turns those two into a rotation matrix, and _shape
 * reports the same angle, so overlap checks see the rotated box.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class LabelElementBase<T> : ChartElement3<T>, ISankeyLabelView, IOverlappable, IShapeView, IView, IInterfaceQuery where T : ISankeyNodeView
	{
		/// <summary>
		/// Pivot and angle stay null until a subclass sets them, and rotation is applied only when
		/// both are set.
		/// </summary>
		private IPoint _rotationPivot;
		private double? _nodeRotationAngle;
		private ITextView _LabelView;
		/// <summary>
		/// Stored only for IOverlappable callers; this class reads it back only through
		/// _getOverlap.
		/// </summary>
		private bool _overlap;
		/// <summary>
		/// Must be non-null when GetTextBlock first runs, because the style, overflow and alignment
		/// lookups read its textStyle directly.
		/// </summary>
		protected readonly DataLabelOptions2 labelOption;

		public abstract void _layout(IRenderSurface context, IRenderState state);

		protected abstract T GetSankeyItem();

		public LabelElementBase(T dataPoint, string text, DataLabelOptions2 labelOption) : base(dataPoint)
		{
			_text = text;
			this.labelOption = labelOption;
			_LabelView = null;
			_rotationPivot = null;
			_nodeRotationAngle = default;
		}
		public string _text { get; private set; }

		public bool _getOverlap()
		{
			return _overlap;
		}

		public void _setOverlap(bool value)
		{
			_overlap = value;
		}

		/// <summary>
		/// Shifts Left and Top of the rectangle returned by the text block by dx and dy; width and
		/// height stay the same.
		/// </summary>
		public void _translate(double dx, double dy)
		{
			IRectangle rect = GetTextBlock()._getRectangle();
			rect.Left += dx;
			rect.Top += dy;
		}

		public IShape _shape()
		{
			IRectangle rect = GetTextBlock()._getRectangle();
			double w = rect.center.X;
			double h = rect.center.Y;
			double width = rect.width;
			double height = rect.height;
			// The shape is centred on the text rectangle's center and has its width and height,
			// rotated by the stored angle or by 0 when none is set.
			double angle = GetRotationAngle() != null ? (double)GetRotationAngle() : 0;
			return new RotatedShape(w, h, width, height, angle);
		}

		protected ITextView GetTextBlock()
		{
			// Created on the first call and then cached, so the options are read once; later
			// changes to labelOption or the plot options do not reach this label.
			if (_LabelView is null)
			{
				_LabelView = new ChartTextView(
					this, _text, GetNodeTextOverflow(GetSankeyItem(), labelOption), GetNodeTextPadding(), GetNodeTextHAlign(), GetNodeTextVAlign(), GetNodeTextStyle(GetSankeyItem(), labelOption),
					null, GetNodeTextAlignment(GetSankeyItem(), labelOption), null);
			}
			return _LabelView;
		}

		protected IMeasureInfo Measure(IRenderSurface context, ISize availableSize)
		{
			return GetTextBlock()._measure(context, availableSize);
		}

		protected double GetMaxWidth(DataLabelOptions2 labelOption)
		{
			double? maxWidth = labelOption.maxWidth;
			if (maxWidth == null)
			{
				// A null maxWidth falls back to the fixed 39; any value that is set, 0 included,
				// is returned as it is.
				return 39;
			}
			else
			{
				return (double)maxWidth;
			}
		}

		protected TextPosition GetTextPosition(DataLabelOptions2 labelOption)
		{
			TextPosition? labelPosition = null;
			if ((labelOption == null) == false)
			{
				// Auto is mapped to Center; a null option leaves labelPosition null, and Center is
				// passed as the fallback for that case.
				labelPosition = labelOption.position == TextPosition.Auto ? TextPosition.Center : labelOption.position;
			}
			return EnumHelpers._toNonNullEnum(labelPosition, TextPosition.Center);
		}

		protected Position GetPosition(Placement alignment)
		{
			Position nodeLabelPosition = Position.Center;
			switch (alignment)
			{
				// Auto is treated as Top, and any value not listed below ends in Center.
				case Placement.Auto or Placement.Top:
					nodeLabelPosition = Position.Top;
					break;
				case Placement.Left:
					nodeLabelPosition = Position.Left;
					break;
				case Placement.Right:
					nodeLabelPosition = Position.Right;
					break;
				case Placement.Bottom:
					nodeLabelPosition = Position.Bottom;
					break;
				default:
					nodeLabelPosition = Position.Center;
					break;
			}
			return nodeLabelPosition;
		}

		protected IPoint GetRotationPivot()
		{
			return _rotationPivot;
		}

		protected void SetRotationPivot(IPoint rotationPivot)
		{
			_rotationPivot = rotationPivot;
		}

		protected double? GetRotationAngle()
		{
			return _nodeRotationAngle;
		}

		protected void SetRotationAngle(double? angle)
		{
			_nodeRotationAngle = angle;
		}

		protected double? GetRadianAngle(DataLabelOptions2 labelOption)
		{
			if (labelOption is not null && labelOption.angle is not null)
			{
				// Options hold degrees and the result is in radians; it is null when the option or
				// its angle is missing.
				return MathHelpers._degreeToRadian((double)labelOption.angle);
			}
			return null;
		}

		protected override void RenderContent(IRenderSurface context, IRenderState state)
		{
			IMatrix matrix = null;
			IPoint rotationPivot = GetRotationPivot();
			double? angle = GetRotationAngle();
			// A matrix is built only when pivot and angle are both set and the angle is non-zero;
			// for example, an angle of 0 or a missing pivot leaves the matrix null.
			if (rotationPivot != null && angle != null)
			{
				angle = GetRotationAngle();
				if (angle != 0)
				{
					matrix = PointTransforms._buildRotateMatrix((double)angle, GetRotationPivot());
				}
			}
			// Assigned on every render, so a null matrix also clears a transform left over from an
			// earlier render.
			GetTextBlock()._transform = matrix;
			GetTextBlock()._render(context, state);
		}

		private IStyle2 GetNodeTextStyle(T dataPoint, DataLabelOptions2 labelOption)
		{
			ISankeyPlotView sankeyPlotView = dataPoint._getSankeyPlotView();
			// Starts from an empty style and applies the text style of the config, plot area, plot
			// and label options, in that call order.
			IStyle2 resultDefinition = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
			// Apply the text style info from model via priority 
			// ConfigOption > AreaOption > SeriesOption > LabelOption
			ChartOptionConverter._applyTextStyleOption(resultDefinition, sankeyPlotView._getDefinition()._getDvConfigOption().textStyle);
			ChartOptionConverter._applyTextStyleOption(resultDefinition, sankeyPlotView._getDefinition()._getPlotAreaOption().textStyle);
			ChartOptionConverter._applyTextStyleOption(resultDefinition, sankeyPlotView._getDefinition()._plotConfigOption.textStyle);
			ChartOptionConverter._applyTextStyleOption(resultDefinition, labelOption.textStyle);
			// Set text fill style to none
			StyleBuilder._applyFill(resultDefinition, ChartColor.None());
			// Apply the fill style info from model via priority 
			// ConfigOption > AreaOption > LabelOption
			ChartOptionConverter._applyFillStyleFromStyleOption(resultDefinition, sankeyPlotView._getDefinition()._getDvConfigOption().style);
			ChartOptionConverter._applyFillStyleFromStyleOption(resultDefinition, sankeyPlotView._getDefinition()._getPlotAreaOption().style);
			ChartOptionConverter._applyFillStyleFromStyleOption(resultDefinition, labelOption.style);
			StyleBuilder._applyStyle(resultDefinition, BorderStyles._defaultBorderStyle());
			// The stroke defaults to the node's palette color, and then the line styles of config,
			// plot area and label are applied over it.
			StyleBuilder._applyStroke(resultDefinition, GetPaletteColor(dataPoint));
			ChartOptionConverter._applyLineStyleFromStyleOption(resultDefinition, sankeyPlotView._getDefinition()._getDvConfigOption().style);
			ChartOptionConverter._applyLineStyleFromStyleOption(resultDefinition, sankeyPlotView._getDefinition()._getPlotAreaOption().style);
			ChartOptionConverter._applyLineStyleFromStyleOption(resultDefinition, labelOption.style);
			return resultDefinition;
		}

		protected IColor GetPaletteColor(T dataPoint)
		{
			return dataPoint._paletteColor;
		}

		private TextOverflow GetNodeTextOverflow(T dataPoint, DataLabelOptions2 labelOption)
		{
			ISankeyPlotView sankeyPlotView = dataPoint._getSankeyPlotView();
			TextOverflow? resultOverflow = labelOption.textStyle.overflow;
			// labelOption.textStyle.overflow ?? (plot label overflow -> plot area overflow -> config overflow)
			resultOverflow ??= sankeyPlotView._getDefinition()._plotConfigOption.textStyle.overflow;
			resultOverflow ??= sankeyPlotView._getDefinition()._getPlotAreaOption().textStyle.overflow;
			resultOverflow ??= sankeyPlotView._getDefinition()._getDvConfigOption().textStyle.overflow;
			return EnumHelpers._toNonNullEnum(resultOverflow, TextOverflow.Clip);
		}

		private PaddingOption3 GetNodeTextPadding()
		{
			double textMargin = 16;
			return PaddingBuilder._buildPadding(textMargin, textMargin, textMargin, textMargin);
		}

		/// <summary>
		/// Fixed values that no option changes; the option-driven alignment from
		/// GetNodeTextAlignment is passed to the view separately.
		/// </summary>
		private HAlign GetNodeTextHAlign()
		{
			return HAlign.Left;
		}

		private VAlign GetNodeTextVAlign()
		{
			return VAlign.Center;
		}

		private HAlign? GetNodeTextAlignment(T dataPoint, DataLabelOptions2 labelOption)
		{
			ISankeyPlotView sankeyPlotView = dataPoint._getSankeyPlotView();
			HAlign? alignment = labelOption.textStyle.alignment;

			// labelOption.textStyle.alignment ?? (plot label alignment, plot Area alignment, config alignment)
			alignment ??= sankeyPlotView._getDefinition()._plotConfigOption.textStyle.alignment;
			alignment ??= sankeyPlotView._getDefinition()._getPlotAreaOption().textStyle.alignment;
			alignment ??= sankeyPlotView._getDefinition()._getDvConfigOption().textStyle.alignment;
			return alignment;
		}
	}
}
