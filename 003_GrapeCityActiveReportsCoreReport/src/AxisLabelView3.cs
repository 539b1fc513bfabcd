/*
 * Measures and lays out axis labels for a vertical axis in the mirrored layout, and reserves the
 * width the labels take. _measure measures the label bounds, removes that width plus horizontal
 * padding from the available size, and returns the sizes the layout policy uses.
 * ScaleRangeLayoutPolicy.LayoutVerticalAxisView puts a plot rectangle in the render state for the
 * length of its _layout call. OnBeforeLayout reads that rectangle, then refreshes the scale,
 * positions every major tick label and hides overlapping ones. LayoutLabels measures all labels
 * first and positions them afterwards, so positioning can use each label's text size.
 */
using System;
using System.Linq;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using _baseClass = AxisLabelLayout2<ICartesianCoordinateSystem>;
    internal class AxisLabelView3 : _baseClass
    {
        public AxisLabelView3(ICartesianCoordinateSystem o, IAxisDefinition l) : base(o, l)
        {
        }

        public override IAxisSizeView _measure(IRenderSurface graphics, ISize size)
        {
            // The first slot's height starts at 0 and is set to the label width or the minimum
            // height further down.
            ISize _w = new RegionSize(size.height, 0);
            var _mutyLabelWidth = 0.0d;
            ISize shouldReducedSize = null;
            AxisPosition? labelsPosition = null;
            ChartOptionConverter._applyTextStyleOption(graphics, this.GetTextStyle());
            ChartOptionConverter._applyStyleOption(graphics, this.GetStyle());
            labelsPosition = this._labels();
            graphics.beginTransform();
            if (!(labelsPosition == AxisPosition.None))
            {
                var labelPaddingConfig = this.GetLabelStyle().padding;
                // Without a padding style the default padding counts twice, once for each side.
                // For example, a default of 5 gives 10.
                double xTotalPadding = labelPaddingConfig == null ? _getDefinition()._getDefaultLabelPadding() * 2 : labelPaddingConfig.left.value + labelPaddingConfig.right.value;

                shouldReducedSize = this.MeasureLabelsBounds(graphics, size);
                _mutyLabelWidth += shouldReducedSize.width;
                // Padding is added only when labels take room. Measured bounds of width 40 with
                // padding 10 reserve 50, while a width of 0 reserves nothing.
                if (_mutyLabelWidth > 0)
                    _mutyLabelWidth += xTotalPadding;
            }
            else
            {
                // With labels off nothing is measured, so the reserved width stays 0. The scale is
                // refreshed instead.
                ArrayExtensions.splice(this.labelSizes, 0, null);
                this._scaleModel._scale._refresh();
            }


            // This shrinks the given size object itself, so code that reads it after this call
            // sees only what is left. A width of 300 minus 50 leaves 250.
            size.width -= _mutyLabelWidth;

            ArrayExtensions.Push(this.labelSizes, _mutyLabelWidth);
            graphics.restoreTransform();


            // A hidden label keeps the minimum height in place of the measured width.
            if (this.ShouldHideLabels())
                _w.height = this.minimumHeight;
            else
                _w.height = _mutyLabelWidth;

            ISize sizezero;
            // With no axis position the first slot is zero-sized, while the other slots still
            // carry the label width.
            if (this._position() == AxisPosition.None)
                sizezero = new RegionSize(0, 0);
            else
                sizezero = _w;

            var _size = new AxisLayoutSizes(sizezero,
                new RegionSize(_w.width, 0),
                new RegionSize(_w.width, _mutyLabelWidth),
                shouldReducedSize, null);


            return _size;
        }

        protected override void OnBeforeLayout(IRenderSurface graphics, IRectangle container, IRenderState ctx)
        {
            var autoStabOption = ctx._lineCartesianCoordinateSystemContent;
            SetRectangle(new Rectangle(container.Left, container.Top, container.height, container.width));
            // The plot rectangle exists only during ScaleRangeLayoutPolicy.LayoutVerticalAxisView.
            // Without it, only the rectangle is set and the labels are not laid out.
            if (autoStabOption == null)
                return;

            // Negative sizes are clamped to 0 before they become the plot rectangle.
            if (autoStabOption.width < 0)
                autoStabOption.width = 0;

            if (autoStabOption.height < 0)
                autoStabOption.height = 0;

            // The scale is refreshed before labels are placed, because label positions come from
            // scale values.
            this._scaleModel._scale._refresh();

            this.plotRect = autoStabOption;
            LayoutLabels(graphics, new Rectangle(container.Left, container.Top, container.height, container.width), ctx);
            // Overlap hiding must run after layout, since it needs the label positions. Bounds are
            // computed last, so hidden labels are already known.
            if (this.GetOverlappingLabels() != OverlappingLabels.Show)
                HideOverlappingLabels(ctx);

            ComputeLabelBounds();
        }

        protected override void LayoutLabels(IRenderSurface graphics, IRectangle mainRect, IRenderState ctx)
        {
            graphics.beginTransform();
            ChartOptionConverter._applyTextStyleOption(graphics, this.GetTextStyle());
            // The label style is applied after the axis text style, so its settings win where both
            // set a value.
            ChartOptionConverter._applyTextStyleOption(graphics, this.GetLabelStyle());

            var _axisMajorTickLabelViews = this._majorTickLabelViews();
            var _labelAngle = this._getCorrectAngle().Value;

            // First pass: each label is measured against the main size, using the tick count and
            // angle, before any label is placed.
            foreach (var _view in _axisMajorTickLabelViews)
            {
                if (!(this._labels() == AxisPosition.None))
                {
                    var _labelSize = this.MeasureLabelBox(graphics, mainRect.Size, _view, _axisMajorTickLabelViews.Count, this._getCorrectAngle().Value);
                    _view._measure(graphics, _labelSize);
                }
            }

            foreach (var _view in _axisMajorTickLabelViews)
            {
                ISize _textBounds = null;
                AxisPosition? labelsPosition = null;

                labelsPosition = this._labels();
                if (labelsPosition == AxisPosition.None)
                    _textBounds = new RegionSize(0, 0);
                else
                    _textBounds = _view._textView()._getMeasureInfo().Size;

                // The tick value from the scale becomes the label's Y position. A null or NaN
                // value hides the label and skips its layout.
                var _ticktext_value = this._scaleModel._scale.value(_view.tick);
                if (!_ticktext_value.HasValue || (DoubleHelper.isNaN(_ticktext_value)))
                {
                    _view._visible = false;

                    continue;
                }

                var xPadding = _getDefinition()._getDefaultLabelPadding();
                var yPadding = _getDefinition()._getDefaultLabelPadding();
                var labelPadding = this.GetLabelStyle().padding;
                // A padding style replaces both defaults: left padding goes to xPadding and right
                // padding to yPadding.
                if (labelPadding != null)
                {
                    xPadding = labelPadding.left.value;
                    yPadding = labelPadding.right.value;
                }

                // Padding narrows the rectangle that labels are centred in. For example, Left 100,
                // width 60 and 5 on each side give Left 105, width 50 and centre X 130.
                var _rectangle = new Rectangle(mainRect.Left + xPadding, mainRect.Top, mainRect.width - xPadding - yPadding, mainRect.height);

                var _degreeToRadian = MathHelpers._degreeToRadian(_labelAngle);

                var _ticktext_location = new Point2D(_rectangle.center.X, _ticktext_value.Value);
                _view._setTextAngle(_labelAngle);
                _view._setTextLocation(_ticktext_location);
                _view._setRotatedRectangle(new RotatedShape(_ticktext_location.X, _ticktext_location.Y, _textBounds.width, _textBounds.height, _degreeToRadian));
                // The layout box is centred on the text location. A 30 by 12 label at (130, 200)
                // gets the box (115, 194, 30, 12).
                _view._layout(graphics, new Rectangle(_ticktext_location.X - _textBounds.width / 2.0, _ticktext_location.Y - _textBounds.height / 2.0, _textBounds.width, _textBounds.height), ctx);
            }
        }

        protected override void RenderBody(IRenderSurface graphics, IRenderState ctx)
        {
            RenderLabels(graphics, ctx);
        }
    }

}
