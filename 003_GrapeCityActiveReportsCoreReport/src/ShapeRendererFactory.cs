/*
 * Builds and draws a chart data label whose text box can sit on top of a scaled image. `_from`
 * reads the image, label center and scale from an `ILabelShape`, using `ChartDataLoader` defaults
 * for any part the shape omits, and passes them to the constructor. `_refresh` measures the text
 * and sets `textSize` and `boxSize`. `Draw` then paints the image, the box frame and the text at
 * the rectangle given through `_setRectangle`. Any `_getShapeSize` call and every draw depend on
 * `_refresh` having filled `boxSize` first, because both read it.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ShapeRendererFactory : ChartTextItem
    {
        /// <summary>
        /// Gives access to the point view, which supplies the plot definition, the image provider,
        /// the text options and the point color.
        /// </summary>
        private readonly LeaderLineDataLabelView labelView;
        /// <summary>
        /// Two values that are multiplied by the scaled image width and height to find where the
        /// label box is anchored over the image.
        /// </summary>
        private readonly List<double> labelCenter;
        /// <summary>
        /// Width and height multipliers for the image. They are read at index `GetIntValue(0)` for
        /// width and `GetIntValue(1)` for height.
        /// </summary>
        private readonly List<double> shapeScale;
        /// <summary>
        /// Stays null when the shape has no content. In that case no image is drawn, the label
        /// offset is taken from the loader's zero value, and `_getShapeSize` falls back to
        /// `boxSize`.
        /// </summary>
        private readonly IImageInfo imageInfo;
        /// <summary>
        /// Placement of the whole label. It starts as a rectangle built from loader value 0 and is
        /// replaced through `_setRectangle`.
        /// </summary>
        private IRectangle rectangle;

        public static ShapeRendererFactory _from(LeaderLineDataLabelView view, string labelText, ILabelShape shape)
        {
            // Both center entries default to loader value 29 and are overwritten only when the
            // shape supplies a center.
            List<double> center = new List<double> { ChartDataLoader.GetDoubleValue(29), ChartDataLoader.GetDoubleValue(29) };
            // The image is resolved through the provider on the plot definition, reached from the
            // label's point view.
            IImageProvider provider = view._radialBarPointView()._getPlotView()._getDefinition()._imageProvider;
            // The scale defaults to loader value 1 on both axes unless the shape supplies its own.
            List<double> scale = new List<double> { ChartDataLoader.GetDoubleValue(1), ChartDataLoader.GetDoubleValue(1) };
            IImageInfo image = null;
            if (shape.content != null)
            {
                image = provider.getImageInfo(shape.content);
            }
            if (shape.labelCenter != null)
            {
                ArrayExtensions.Set<double>(center, ChartDataLoader.GetIntValue(0), ArrayExtensions.Get<double>(shape.labelCenter, ChartDataLoader.GetIntValue(0)));
                ArrayExtensions.Set<double>(center, ChartDataLoader.GetIntValue(1), ArrayExtensions.Get<double>(shape.labelCenter, ChartDataLoader.GetIntValue(1)));
            }
            if (shape.shapeScale != null)
            {
                ArrayExtensions.Set<double>(scale, ChartDataLoader.GetIntValue(0), ArrayExtensions.Get<double>(shape.shapeScale, ChartDataLoader.GetIntValue(0)));
                ArrayExtensions.Set<double>(scale, ChartDataLoader.GetIntValue(1), ArrayExtensions.Get<double>(shape.shapeScale, ChartDataLoader.GetIntValue(1)));
            }
            return new ShapeRendererFactory(view, labelText, center, scale, image);
        }

        public ShapeRendererFactory(LeaderLineDataLabelView view, string labelText, List<double> center, List<double> scale, IImageInfo image) : base(labelText)
        {
            labelView = view;
            rectangle = new Rectangle(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
            labelCenter = center;
            shapeScale = scale;
            imageInfo = image;
        }

        /// <summary>
        /// Returns the scaled image size when there is an image, otherwise the measured box, so
        /// layout can size the label shape either way.
        /// </summary>
        public ISize _getShapeSize()
        {
            ISize size = GetScaledImageSize();
            if (size == null)
            {
                return boxSize;
            }
            return size;
        }

        private ISize GetScaledImageSize()
        {
            if (imageInfo == null)
            {
                return null;
            }
            // A null image dimension counts as loader value 0. For example, an image 40 wide and
            // 20 high with scale [1.5, 2] gives a size of 60 by 40.
            double width = EnumHelpers._toNonNullNumber(imageInfo.width, ChartDataLoader.GetDoubleValue(0)) * ArrayExtensions.Get<double>(shapeScale, ChartDataLoader.GetIntValue(0));
            double height = EnumHelpers._toNonNullNumber(imageInfo.height, ChartDataLoader.GetDoubleValue(0)) * ArrayExtensions.Get<double>(shapeScale, ChartDataLoader.GetIntValue(1));
            return new RegionSize(width, height);
        }

        private List<double> GetLabelOffset()
        {
            ISize size = GetScaledImageSize();
            if (size == null)
            {
                return new List<double> { ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0) };
            }
            // The anchor is the scaled image size times the center, minus the box size divided by
            // loader value 16. For example, an image width of 60 with a center x of 0.5 gives 30
            // before the box term is subtracted.
            double x = size.width * ArrayExtensions.Get<double>(labelCenter, ChartDataLoader.GetIntValue(0)) - boxSize.width / ChartDataLoader.GetDoubleValue(16);
            double y = size.height * ArrayExtensions.Get<double>(labelCenter, ChartDataLoader.GetIntValue(1)) - boxSize.height / ChartDataLoader.GetDoubleValue(16);
            return new List<double> { x, y };
        }

        public IRectangle _getRectangle()
        {
            return rectangle;
        }

        public void _setRectangle(IRectangle value)
        {
            rectangle = value;
        }

        /// <summary>
        /// Builds a fresh style on each call. Text style is layered from the chart config, the plot
        /// area and the plot config down to the point's own text option. Fill starts as
        /// `ChartColor.None()` before the fill options are applied. The stroke starts as the
        /// default border with the point's color, and line-style options are applied on top.
        /// </summary>
        protected IStyle2 CreateStyle()
        {
            IStyle2 style = StyleBuilder._buildStyle(default(double?), null, default(double?), null, default(double?), null, default(bool?));
            IDonutBarPointView pointView = labelView._radialBarPointView();
            ChartOptionConverter._applyTextStyleOption(style, pointView._getPlotView()._getDefinition()._getDvConfigOption().textStyle);
            ChartOptionConverter._applyTextStyleOption(style, pointView._getPlotView()._getDefinition()._getPlotAreaOption().textStyle);
            ChartOptionConverter._applyTextStyleOption(style, pointView._getPlotView()._getDefinition()._plotConfigOption.textStyle);
            ChartOptionConverter._applyTextStyleOption(style, pointView._getTextOption().textStyle);
            StyleBuilder._applyFill(style, ChartColor.None());
            ChartOptionConverter._applyFillStyleFromStyleOption(style, pointView._getPlotView()._getDefinition()._getDvConfigOption().style);
            ChartOptionConverter._applyFillStyleFromStyleOption(style, pointView._getPlotView()._getDefinition()._getPlotAreaOption().style);
            ChartOptionConverter._applyFillStyleFromStyleOption(style, pointView._getTextOption().style);
            StyleBuilder._applyStyle(style, BorderStyles._defaultBorderStyle());
            StyleBuilder._applyStroke(style, pointView._getPointColor());
            ChartOptionConverter._applyLineStyleFromStyleOption(style, pointView._getPlotView()._getDefinition()._getDvConfigOption().style);
            ChartOptionConverter._applyLineStyleFromStyleOption(style, pointView._getPlotView()._getDefinition()._getPlotAreaOption().style);
            ChartOptionConverter._applyLineStyleFromStyleOption(style, pointView.Text.style);
            return style;
        }

        public override void _refresh(IRenderSurface surface)
        {
            // An empty text makes both sizes zero and skips measuring, so layout still gets a size
            // without touching the surface.
            if (text.Length <= ChartDataLoader.GetIntValue(0))
            {
                textSize = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                boxSize = new RegionSize(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
                return;
            }
            // The transform is saved here and restored afterwards, so the style applied for
            // measuring does not stay on the surface.
            surface.beginTransform();
            IStyle2 style = CreateStyle();
            StyleBuilder._applyAllStyle(surface, style);
            ITextMetricsResult metrics = MeasureText(surface, text, ChartDataLoader.GetDoubleValue(39), (GrapeCity.DataVisualization.Options.TextOverflow)ChartDataLoader.GetIntValue(0));
            // Both sizes are cloned so that growing `boxSize` leaves `textSize` unchanged.
            textSize = metrics.Size.clone();
            boxSize = metrics.Size.clone();
            double? strokeWidth = style.strokeWidth;
            double stroke = (double)strokeWidth.Value;
            // The box grows by the stroke width times loader value 16 on each axis, leaving room
            // for the frame around the text.
            boxSize.width += stroke * ChartDataLoader.GetDoubleValue(16);
            boxSize.height += stroke * ChartDataLoader.GetDoubleValue(16);
            // Marks the item as measured.
            needsRefresh = ChartDataLoader.GetIntValue(0) != 0;
            surface.restoreTransform();
        }

        public override void Draw(IRenderSurface surface)
        {
            // An empty label draws nothing, which matches the zero sizes set in `_refresh`.
            if (text == "")
            {
                return;
            }
            surface.drawGroup(null, null, null, new RenderCallback(DrawContent));
        }

        private void DrawContent(IRenderSurface surface)
        {
            surface.beginTransform();
            IRectangle bounds = _getRectangle();
            List<double> offset = GetLabelOffset();
            StyleBuilder._applyAllStyle(surface, CreateStyle());
            // The stroke width is read back from the surface after the style has been applied, and
            // is 0 when unset.
            double stroke = EnumHelpers._toNonNullNumber(surface.strokeWidth, ChartDataLoader.GetDoubleValue(0));
            if (imageInfo != null)
            {
                double width = EnumHelpers._toNonNullNumber(imageInfo.width, ChartDataLoader.GetDoubleValue(0)) * ArrayExtensions.Get<double>(shapeScale, ChartDataLoader.GetIntValue(0));
                double height = EnumHelpers._toNonNullNumber(imageInfo.height, ChartDataLoader.GetDoubleValue(0)) * ArrayExtensions.Get<double>(shapeScale, ChartDataLoader.GetIntValue(1));
                // The image is drawn at the rectangle's top-left corner, with no label offset, at
                // the same scaled size that `GetScaledImageSize` computes.
                surface.drawImage(imageInfo, bounds.Left, bounds.Top, width, height, null, null);
            }
            // The frame is shifted by the stroke divided by loader value 16 and shrunk by the
            // stroke, so the border line falls inside `boxSize`.
            surface.drawRect(bounds.Left + ArrayExtensions.Get<double>(offset, ChartDataLoader.GetIntValue(0)) + stroke / ChartDataLoader.GetDoubleValue(16), bounds.Top + ArrayExtensions.Get<double>(offset, ChartDataLoader.GetIntValue(1)) + stroke / ChartDataLoader.GetDoubleValue(16), boxSize.width - stroke, boxSize.height - stroke, null, null);
            // The text starts one full stroke inside the offset box and uses the measured
            // `textSize`, so it sits within the frame.
            surface.drawMultiLineString(text, new Rectangle(bounds.Left + ArrayExtensions.Get<double>(offset, ChartDataLoader.GetIntValue(0)) + stroke, bounds.Top + ArrayExtensions.Get<double>(offset, ChartDataLoader.GetIntValue(1)) + stroke, textSize.width, textSize.height), (GrapeCity.DataVisualization.Options.TextOverflow)ChartDataLoader.GetIntValue(0), (GrapeCity.DataVisualization.Options.HAlign)ChartDataLoader.GetIntValue(0), null, null, null);
            surface.restoreTransform();
        }
    }
}
