/*
 * A textbox annotation on a cartesian point, drawn through a TextAnnotationShape built from the
 * group's annotation option. Its text comes from a style value and is either parsed as an
 * expression or filled with bound values from the parent view. Styling layers a cached default,
 * fixed text settings, option text style, data-point style and per-item text style, and
 * conditional rules can replace or clear the symbol. Layout either fills the viewport under group
 * alignment or keeps the content size on one axis and takes the viewport's on the other.
 */
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextboxAnnotationView : TextAnnotationViewBase, ILayoutRotator, IInterfaceQuery, ISymbolOverlay, ITextOverlay, IOverlayItem, IElementView, IChartBinding
    {
        public TextboxAnnotationView(IAnnotationViewDefinition plotView, ICartesianPointView pointView) : base(plotView, pointView)
        {
        }

        public IMarkerOptions symbol
        {
            // Reads and writes go straight to the shape's symbol.
            get => this._rectangleBoxTextSymbolAnnotation().symbol;
            set => this._rectangleBoxTextSymbolAnnotation().symbol = value;
        }
        public string Text2
        {
            // Looked up as style value "text", with the option's text passed as the default, and
            // converted to a string or null.
            get => NullableConversions._toStringOrNull(this.GetStyleValue("text", this._option().text, false));
        }

        public TextStyle textStyle
        {
            get
            {
                // With no "textStyle" style value the result is null; otherwise a new
                // TextStyleOptions is filled from it on every read.
                var jsonStyle = this.GetStyleValue("textStyle", null, false);
                if (jsonStyle == null)
                {
                    return null;
                }

                var style = new TextStyleOptions(null, null);
                PolygonHelper.PopulateFromDictionary(style, jsonStyle);

                return style;
            }
        }

        /// <summary>
        /// Null when the annotation is not a TextAnnotationShape.
        /// </summary>
        public TextAnnotationShape _rectangleBoxTextSymbolAnnotation() => this.Annotation as TextAnnotationShape;

        public IAnnotationGroup _option() => _getAnnotationOverlayView()._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as IAnnotationGroup;
        protected override IAnnotation CreateAnnotation()
        {
            // Runs from the base constructor, before this class's constructor body.
            var option = _option();
            return new TextAnnotationShape(null, null, option.position, option.placement, option.textStyle.overflow, option.textStyle.alignment)
            {
                rotate = option.angle,
                symbol = option.symbol,
                fixedWidth = option.width,
            };
        }
        protected override void OnAnnotationChanged(IAnnotation corePlot)
        {
            var annotationTextBoxSymbol = (corePlot as TextAnnotationShape);
            var text = this.Text2;
            // Text that _isExcelExpression accepts goes through _parseExcelExpression; any other
            // text has bound values substituted from the parent view.
            if (ExcelExpression._isExcelExpression(text))
            {
                annotationTextBoxSymbol._text(this._parseExcelExpression(text));
            }
            else
            {
                annotationTextBoxSymbol._text(ChartGeometryHelpers._parseTextBoundValues(this._getParentView(), text));
            }
        }

        public override void initialize()
        {
            base.initialize();

            // Resets the symbol to the option's symbol on every initialize, which undoes any
            // symbol set by an earlier conditional run.
            this._rectangleBoxTextSymbolAnnotation().symbol = this._option().symbol;
        }
        public override void _runConditionalFormatRules()
        {
            base._runConditionalFormatRules();

            var symbol = this._rectangleBoxTextSymbolAnnotation();
            if (GetDataStore() != null)
            {
                // With no "symbol" entry the symbol stays as it is, a null value clears it, and
                // any other value is merged into the current symbol object.
                var csfSymbol = GetDataStore().ReadValue("symbol", true);
                if (csfSymbol != null)
                {
                    if (csfSymbol.value == null)
                    {
                        symbol.symbol = null;
                    }
                    else
                    {
                        PolygonHelper.PopulateFromDictionary(symbol.symbol, csfSymbol.value);
                    }
                }
            }
        }
        protected override void OnLayoutChanged()
        {
            // Caps the shape's width at the width of the plot view's rectangle.
            _rectangleBoxTextSymbolAnnotation().maxWidth = Owner._getPlotView()._rectangle().width;
        }
        private IStyle2 defaultStyle;
        private IStyle2 GetDefaultStyle()
        {
            // Built once per view, so later changes to the option style are not picked up.
            if (defaultStyle == null)
            {
                defaultStyle = StyleBuilder._buildStyle(null, "black", null, "'Open Sans'", 10.0, null, null);

                ChartOptionConverter._applyStyleOption(defaultStyle, _option().style);
            }

            return defaultStyle;
        }
        protected override void ApplyAnnotationStyle(IAnnotation corePlot)
        {
            // Works on a clone so the cached default stays unaltered; the layers below are applied
            // in order, each able to override the earlier ones, ending with the per-item text
            // style.
            var style = ShapeStyleCloner._styleCloneMaker._cloneOf(GetDefaultStyle());

            // These fixed values override the default's before any option text style is applied.
            style.textFill = "#222";
            style.fontSize = "8pt";

            ChartOptionConverter._applyTextStyleOption(style, _option().textStyle);

            ChartOptionConverter._applyDataPointStyleOption(style, internalStyleModel);

            ChartOptionConverter._applyTextStyleOption(style, textStyle);

            corePlot._applyCustomStyle(style);
        }

        public RotatedShape layoutWithInnerAndOutterRotateRect(RotatedShape contentRect, RotatedShape viewPortRect)
        {
            // Alignments and placement always come from the group option, not from the item.
            var seriesViewOption = this._option();
            return _layoutWithInnerAndOutterRotateRect(
                                        seriesViewOption.hAlign,
                                        seriesViewOption.vAlign,
                                        seriesViewOption.groupAlign,
                                        seriesViewOption.placement,
                                        contentRect,
                                        viewPortRect
                                );
        }

        private RotatedShape _layoutWithInnerAndOutterRotateRect(
                                            AnnotationAlign hAlignment,
                                            AnnotationAlign vAlignment,
                                            AnnotationAlign? groupAlignment,
                                            Placement placement,
                                            RotatedShape contentRect,
                                            RotatedShape viewPortRect)
        {
            var annotationTextBoxSymbol = this._rectangleBoxTextSymbolAnnotation();
            // With a group alignment, the horizontal alignment becomes that value (hAlignment is
            // the fallback in the conversion), and the result is a copy of the viewport that
            // ignores content size and placement.
            if (groupAlignment != null)
            {
                annotationTextBoxSymbol.hAlign = EnumHelpers._toNonNullEnum<AnnotationAlign>(groupAlignment, hAlignment);
                return viewPortRect.clone() as RotatedShape;
            }

            var newCenter = contentRect.center;
            var viewPortCenter = viewPortRect.center;

            var oldSize = contentRect.Size;
            var newSize = viewPortRect.Size;

            //displacement
            var displacement = Vector2D2.pointSub(newCenter, viewPortCenter);

            //align
            annotationTextBoxSymbol.hAlign = hAlignment;
            // Both alignments are set on the shape only on this path; the group-aligned path sets
            // only the horizontal one.
            annotationTextBoxSymbol.vAlign = vAlignment;

            switch (placement)
            {
                case Placement.Left:
                case Placement.Right:

                    // Side placements take the viewport's width and keep the content height, then
                    // shift the center along the box's top-edge direction by the displacement's
                    // component in that direction; for an unrotated box that direction is
                    // horizontal, so only horizontal displacement counts.
                    oldSize.width = newSize.width;
                    var normalLine = Vector2D2.pointSub(contentRect.leftTop, contentRect.rightTop).standard(1.0);
                    newCenter = Vector2D2.endPoint(newCenter, normalLine, displacement.Dot(normalLine));

                    break;

                case Placement.Top:
                case Placement.Bottom:
                case Placement.Auto:

                    // Top, bottom and automatic placements instead take the viewport's height and
                    // shift along the box's left edge, which for an unrotated box is vertical.
                    oldSize.height = newSize.height;
                    var tangentLine = Vector2D2.pointSub(contentRect.leftTop, contentRect.leftBottom).standard(1.0);
                    newCenter = Vector2D2.endPoint(newCenter, tangentLine, displacement.Dot(tangentLine));
                    break;
            }

            // A placement outside these cases keeps the content's size and center, and the
            // rotation angle always stays the content's.
            return new RotatedShape(newCenter.X, newCenter.Y, oldSize.width, oldSize.height, contentRect.angle);
        }

        public override IInterfaceQuery queryInterface(string pstrInterfaceName)
        {
            // "DvChartRenderTextbox" is answered with this view; otherwise the shape is asked
            // first, and the base only if the shape returns null.
            if (pstrInterfaceName == "DvChartRenderTextbox")
            {
                return this;
            }
            return this._rectangleBoxTextSymbolAnnotation().queryInterface(pstrInterfaceName) ?? base.queryInterface(pstrInterfaceName);
        }
    }
}
