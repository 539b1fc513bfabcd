/*
 * Lays out and draws a text annotation that may carry a marker symbol to the left of its text.
 * OnLayoutAttached measures the text to set the shape's width and height, then hands the text and
 * the symbol size to the transform info. OnRenderOverlay draws the text, clipping it when it
 * overflows, and its drawGroup callback stores the symbol rectangle in the shared render state.
 * OnPostRender reads that rectangle to draw the symbol and then clears it. Layout must therefore
 * run before rendering, and the overlay pass before the post-render pass, for the symbol to
 * appear.
 */
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Options;
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextAnnotationShape : AnnotationShape
    {
        private string annotationText;
        private readonly TextSymbol textSymbol;
        /// <summary>
        /// Width cap used when no fixed width is set; it starts at 39.
        /// </summary>
        private double maximumWidth;
        private readonly TextOverflow? overflow;
        private readonly HAlign? horizontalAlignment;
        /// <summary>
        /// Null means no fixed width, and layout then falls back to maxWidth.
        /// </summary>
        private double? fixedWidthValue;
        public double? fixedWidth
        {
            get
            {
                return fixedWidthValue;
            }
            set
            {
                // Zero, negative or null values clear the fixed width; for example, setting 0 or
                // -5 leaves it null.
                if (value.HasValue && value.GetValueOrDefault() > 0.0)
                {
                    fixedWidthValue = value;
                    return;
                }

                fixedWidthValue = null;
            }
        }

        public double maxWidth
        {
            get
            {
                return maximumWidth;
            }
            set
            {
                // NaN and non-positive values are ignored, so the previous cap (39 at first) stays
                // in force.
                if (!double.IsNaN(value) && value > 0.0)
                {
                    maximumWidth = value;
                }
            }
        }

        /// <summary>
        /// Works as both getter and setter: a null argument leaves the text unchanged and just
        /// returns it.
        /// </summary>
        public string _text(string text = null)
        {
            if (text != null)
            {
                annotationText = text;
            }

            return annotationText;
        }

        /// <summary>
        /// Left offset of the text: the left padding plus, when a symbol is drawn, the symbol width
        /// and a 5-unit gap. For example, padding 4 and symbol width 30 give 39. The size stored on
        /// the transform info is preferred over the symbol's own size.
        /// </summary>
        protected override double GetTargetLeft()
        {
            double num = 0.0;
            if (TargetPadding != null)
            {
                num = TargetPadding.left.value;
            }

            if (textSymbol._available())
            {
                ISymbolShape shape = _getMatrixTransformInfo() as ISymbolShape;
                if (shape._getSymbolSize() != null)
                {
                    num += shape._getSymbolSize().width + 5.0;
                    return num;
                }

                num += textSymbol.size.width + 5.0;
            }

            return num;
        }

        public IMarkerOptions symbol
        {
            get
            {
                return textSymbol.symbol;
            }
            set
            {
                textSymbol.symbol = value;
            }
        }

        public TextAnnotationShape(PaddingOption3 position, PaddingOption3 offset, AnnotationPosition anchor, Placement mode, TextOverflow? overflow, HAlign? halignment)
            : base(position, offset, anchor, mode, AnnotationAlign.Match, AnnotationAlign.After)
        {
            maximumWidth = 39.0;
            textSymbol = new TextSymbol(null);
            horizontalAlignment = halignment;
            this.overflow = overflow;
        }

        /// <summary>
        /// An unset overflow is treated as Clip.
        /// </summary>
        protected TextOverflow GetTextOverflow()
        {
            return EnumHelpers._toNonNullEnum(overflow, TextOverflow.Clip);
        }

        protected HAlign GetHorizontalAlignment()
        {
            // If the resolved overflow is anything other than the enum's zero value, an unset
            // alignment becomes Left; otherwise it becomes Center.
            if (GetTextOverflow() != 0)
            {
                return EnumHelpers._toNonNullEnum(horizontalAlignment, HAlign.Left);
            }

            return EnumHelpers._toNonNullEnum(horizontalAlignment, HAlign.Center);
        }

        /// <summary>
        /// Created as a SymbolStyle; the other methods cast it to ISymbolShape to store and read
        /// the text, the symbol size and the dimensions.
        /// </summary>
        protected override IRotatable CreateMatrixTransformInfo()
        {
            return new SymbolStyle();
        }

        protected override void OnLayoutAttached(IRenderSurface measurer, IAttachmentAgent symbol, IRenderState style)
        {
            // Null or empty text skips all layout, including base.OnLayoutAttached, so width and
            // height keep their previous values.
            if (annotationText != null && !(annotationText == ""))
            {
                string text = annotationText;
                double symbolHeight = 0.0;
                // The shape is never shorter than an available symbol, because the text height is
                // raised to the symbol height below.
                if (textSymbol._available())
                {
                    symbolHeight = textSymbol.size.height;
                }

                double? val = fixedWidth;
                if (val != null)
                {
                    val = fixedWidth;
                    double fixedSize = val.Value;
                    // The text wraps within the fixed width less the stroke, and the shape's width
                    // is exactly the fixed width.
                    ITextMetricsResult metrics = measurer.measureMultiLineString(text, fixedSize - GetStrokeWidth(), GetTextOverflow(), null);
                    double textHeight = metrics.Size.height > symbolHeight ? metrics.Size.height : symbolHeight;
                    height = textHeight + GetStrokeWidth();
                    width = fixedSize;
                }
                else
                {
                    double num4 = maxWidth;
                    // With maxWidth 39 and stroke 1, the text wraps within 38; if it measures 20
                    // wide the width is min(21, 39) = 21, so short text shrinks the shape and long
                    // text is capped.
                    ITextMetricsResult metrics = measurer.measureMultiLineString(text, num4 - GetStrokeWidth(), GetTextOverflow(), null);
                    double height3 = metrics.Size.height > symbolHeight ? metrics.Size.height : symbolHeight;
                    double width3 = metrics.Size.width + GetStrokeWidth();
                    height = height3 + GetStrokeWidth();
                    width = Math.Min(width3, num4);
                }

                ISymbolShape shape = _getMatrixTransformInfo() as ISymbolShape;
                // The size is copied from textSymbol so that GetTargetLeft and the render pass use
                // the same symbol dimensions.
                shape._setSymbolSize(textSymbol.size.width, textSymbol.size.height);
                shape._setText(annotationText);
                base.OnLayoutAttached(measurer, symbol, style);
            }
        }

        protected override void OnPostRender(IRenderSurface context, IRenderState transform)
        {
            // With no connection point nothing is drawn, and any stored symbol rectangle is left
            // in place.
            if (__transformInfo()._getConnectionPoint() == null)
            {
                return;
            }

            // This rectangle is the one stored by OnRenderOverlay's drawing callback.
            IRectangle textMarker = transform._textAnnotationSymbolRect;
            if (textSymbol._available())
            {
                if (textMarker != null)
                {
                    // Gray stroke and fill serve as defaults, and then the symbol's own style
                    // options are applied on top of them.
                    IStyle2 markerStyle = StyleBuilder._buildStyle(null, "#9A9A9A", null, "#9A9A9A", 1.0, null, null);
                    ChartOptionConverter._applyStyleOption(markerStyle, symbol.style);
                    context.drawGroup(null, null, MatrixSource, delegate (IRenderSurface c)
                    {
                        textSymbol._render(c, textMarker, markerStyle);
                    });
                }
            }

            // The rectangle is cleared so that a later shape sharing this render state does not
            // draw a stale symbol.
            if (textMarker != null)
            {
                transform._textAnnotationSymbolRect = null;
            }
        }

        protected override void OnRenderOverlay(IRenderSurface context, IRenderState style)
        {
            ISymbolShape shape = _getMatrixTransformInfo() as ISymbolShape;
            // Captured so the nested delegates can reach this instance's alignment, padding and
            // symbol.
            TextAnnotationShape annotation = this;
            if (shape._getText() != null)
            {
                if (shape._getConnectionPoint() != null)
                {
                    double num = GetStrokeWidth();
                    TextOverflow overflow = GetTextOverflow();
                    // The text origin adds the insets, a sixteenth of the stroke and the target
                    // offsets. Because GetTargetLeft includes the symbol width, the text starts to
                    // the right of the symbol.
                    double top = InsetTop + num / 16.0 + GetTargetTop();
                    double x = InsetLeft + num / 16.0 + GetTargetLeft();
                    double num2 = shape._getWidth() - num;
                    double height = shape._getHeight() - num;
                    ITextMetricsResult metrics = context.measureMultiLineString(shape._getText(), num2, overflow, null);
                    // The vertical offset is clamped at zero, so text taller than the box starts
                    // at its top instead of above it.
                    double y = top + Math.Max((height - metrics.Size.height) / 16.0, 0.0);
                    IRectangle textRect = new Rectangle(x, y, num2, metrics.Size.height);
                    base.OnRenderOverlay(context, style);
                    // Nothing is drawn when the stroke leaves no positive width or height.
                    if (num2 > 0.0)
                    {
                        if (height > 0.0)
                        {
                            context.drawGroup(null, null, MatrixSource, delegate (IRenderSurface surface)
                            {
                                IRegion region = null;
                                // A clip region is built only when the measured text is wider or
                                // taller than the box; otherwise the text is drawn unclipped.
                                if (metrics.Size.width > num2 || metrics.Size.height > height)
                                {
                                    region = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(x, top, num2, height);
                                }

                                RenderCallback callback = delegate (IRenderSurface c)
                                {
                                    c.drawMultiLineString(shape._getText(), textRect, overflow, annotation.GetHorizontalAlignment(), null, null, null);
                                };
                                surface.drawGroup(null, region, null, callback);

                                if (annotation.textSymbol._available())
                                {
                                    // The symbol is placed vertically like the text. Its x leaves
                                    // out the symbol part of GetTargetLeft, so it sits in the
                                    // space reserved to the left of the text.
                                    double num4 = top + (height - shape._getSymbolSize().height) / 16.0;
                                    double num5 = 0.0;
                                    if (annotation.TargetPadding != null)
                                    {
                                        num5 = annotation.TargetPadding.left.value;
                                    }

                                    double x2 = annotation.InsetLeft + annotation.GetStrokeWidth() / 16.0 + num5;
                                    Rectangle rect = new Rectangle(x2, num4, shape._getSymbolSize().width, shape._getSymbolSize().height);
                                    style._textAnnotationSymbolRect = rect;
                                }
                            });
                        }
                    }
                }
            }
        }
    }
}
