/*
 * Provides a base for text annotations inside a group. It builds a TextAnnotationShape from the
 * group option and fills its text either from an expression or from text bound to the parent view.
 * It also stacks several style layers onto the shape. The group attachment calls
 * layoutWithInnerAndOutterRotateRect to size and place the text against the inner and outer
 * rotated rectangles. Binding registers the view with the group host's attachment manager, and
 * only a successful registration makes the host's parent view this view's plot view and, for
 * point-bound views, adds the view to the point's overlay items.
 */
using System.Collections.Generic;
using System.Text.Json;
using GrapeCity.DataVisualization.Core.Base;
using GrapeCity.DataVisualization.Core.CanvasDocument;
using GrapeCity.DataVisualization.Core.Contracts;
using GrapeCity.DataVisualization.Core.Symbol;
using GrapeCity.DataVisualization.Core.View;
using GrapeCity.DataVisualization.Math;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Style;
using GrapeCity.DataVisualization.Style.Models;
using GrapeCity.DataVisualization.Style.ThemeStrategies;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class TextAnnotationBase : CoordinateAnnotationItemView, IRectangleBoxTextAnnotationView, IPointBindable, IScatterPointCoordinates, IAnnotationView, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, IChartElement, ILayoutRotator, ISymbolOverlay, ITextOverlay, IOverlayItem
    {
        /// <summary>
        /// With a null host, binding never takes place and the plot view stays as it was.
        /// </summary>
        private readonly IAnnotationGroupHost _parent;

        /// <summary>
        /// Position, placement, overflow, alignment, angle, symbol and fixed width are copied from
        /// the group option once; OnAnnotationChanged fills the text later.
        /// </summary>
        protected override IAnnotation CreateOverlayDefinition()
        {
            return new TextAnnotationShape(null,
                null,
                this._option().position,
                this._option().placement,
                this._option().textStyle.overflow,
                this._option().textStyle.alignment)
            {
                rotate = this._option().angle,
                symbol = _option().symbol,
                fixedWidth = this._option().width,
            };
        }

        /// <summary>
        /// Because this runs after base.initialize, the option's symbol replaces whatever symbol
        /// the shape holds at that point.
        /// </summary>
        public override void initialize()
        {
            base.initialize();
            _rectangleBoxTextSymbolAnnotation().symbol = _option().symbol;
        }

        /// <summary>
        /// Text that passes the expression check is evaluated by _parseExcelExpression; any other
        /// text is resolved by _parseTextBoundValues against the parent view.
        /// </summary>
        protected override void OnAnnotationChanged(IAnnotation option)
        {
            var opt = option as TextAnnotationShape;
            string text = this.Text2;
            if (ExcelExpression._isExcelExpression(text))
            {
                opt._text(this._parseExcelExpression(text));
            }
            else
            {
                opt._text(ChartGeometryHelpers._parseTextBoundValues(this._getParentView(), text));
            }
        }

        /// <summary>
        /// After the base rules run, a symbolShape value read from the data store overrides the
        /// symbol: a null value clears it, and any other value is copied field by field onto the
        /// current symbol.
        /// </summary>
        public override void _runConditionalFormatRules()
        {
            base._runConditionalFormatRules();
            var symbol = this._rectangleBoxTextSymbolAnnotation();

            if (this.GetDataStore() != null)
            {
                ValueBox formula = this.GetDataStore().ReadValue(StyleSheetMetaProperties.symbolShape, true);
                if (formula != null)
                {
                    if (formula.value == null)
                    {
                        symbol.symbol = null;
                    }
                    else
                    {
                        PolygonHelper.PopulateFromDictionary(symbol.symbol, formula.value);
                    }
                }

            }
        }

        /// <summary>
        /// Limits the text shape's width to the plot rectangle's width, refreshed on every layout
        /// change.
        /// </summary>
        protected override void OnLayoutChanged()
        {
            _rectangleBoxTextSymbolAnnotation().maxWidth = this.Owner._getPlotView()._rectangle().width;
        }

        /// <summary>
        /// Built on first use and then kept, so later changes to the option's style are never
        /// applied to it.
        /// </summary>
        private IStyle2 _linearStyle;

        private IStyle2 _style()
        {
            if (_linearStyle == null)
            {
                // The builder's base style gets the option's style applied once, on the call that
                // finds the cache empty.
                _linearStyle = StyleBuilder._buildStyle(null,
                                                     StyleOptionNames.fillStyle,
                                                     null,
                                                     StyleOptionNames.fontFamily,
                                                     8,
                                                     null,
                                                     null);
                ChartOptionConverter._applyStyleOption(_linearStyle, _option().style);
            }
            return _linearStyle;
        }

        /// <summary>
        /// Layers are applied in this order: a clone of the cached style, a text fill and font size
        /// from encoded resources, the internal data-point style model, the group option's text
        /// style, and last this view's own textStyle.
        /// </summary>
        protected override void ApplyAnnotationStyle(IAnnotation option)
        {
            var optionStyle = ShapeStyleCloner._styleCloneMaker._cloneOf(_style());

            optionStyle.textFill = TextResources.DecodeText("", 59108);
            optionStyle.fontSize = TextResources.DecodeText("", 57751);
            ChartOptionConverter._applyDataPointStyleOption(optionStyle, this.internalStyleModel);
            ChartOptionConverter._applyTextStyleOption(optionStyle, this._option().textStyle);
            ChartOptionConverter._applyTextStyleOption(optionStyle, this.textStyle);
            option._applyCustomStyle(optionStyle);
        }

        /// <summary>
        /// The group attachment calls this with the host's inner shape and the enclosing outer box;
        /// the alignments and placement come from the group option.
        /// </summary>
        public RotatedShape layoutWithInnerAndOutterRotateRect(RotatedShape inner, RotatedShape outter)
        {
            var option = _option();
            return _calcuLayout(option.hAlign, option.vAlign, option.groupAlign, option.placement, inner, outter);
        }

        /// <summary>
        /// With a group alignment, the text takes the whole outer box. Otherwise it keeps the inner
        /// box, stretched to the outer box along one axis. Its centre is moved along that axis's
        /// unit direction by the dot product of that direction with the offset from the outer
        /// centre to the inner centre. Example: an inner box of 40 by 10 and an outer box of 100 by
        /// 30 with Top placement give a 40 by 30 box at the moved centre, at the inner angle.
        /// </summary>
        private RotatedShape _calcuLayout(AnnotationAlign innerhAlign,
                                             AnnotationAlign innervAlign,
                                             AnnotationAlign? grouphAlign,
                                             Placement placement,
                                             RotatedShape inner,
                                             RotatedShape outter)
        {
            var textAnnotationSymbol = _rectangleBoxTextSymbolAnnotation();

            // Only hAlign is set in this branch, from groupAlign with innerhAlign as the fallback;
            // vAlign keeps its earlier value.
            if (grouphAlign.HasValue)
            {
                textAnnotationSymbol.hAlign = EnumHelpers._toNonNullEnum<AnnotationAlign>(grouphAlign, innerhAlign);
                return outter.clone() as RotatedShape;
            }

            IPoint innerCenter = inner.center;
            IPoint outterCenter = outter.center;
            ISize size = inner.Size;
            ISize outterSize = outter.Size;

            var translate = Vector2D2.pointSub(innerCenter, outterCenter);
            // Left and Right take the outer width and move along the width edge; Auto, Top and
            // Bottom take the outer height and move along the height edge; any other placement
            // keeps the inner size and centre.
            switch (placement)
            {
                case Placement.Left:
                case Placement.Right:
                    size.width = outterSize.width;
                    var normal = Vector2D2.pointSub(inner.leftTop, inner.rightTop).standard(1);
                    innerCenter = Vector2D2.endPoint(innerCenter, normal, translate.Dot(normal));

                    break;
                case Placement.Auto:
                case Placement.Top:
                case Placement.Bottom:
                    size.height = outterSize.height;
                    normal = Vector2D2.pointSub(inner.leftTop, inner.leftBottom).standard(1);
                    innerCenter = Vector2D2.endPoint(innerCenter, normal, translate.Dot(normal));

                    break;
                default:
                    break;
            }

            textAnnotationSymbol.hAlign = innerhAlign;
            textAnnotationSymbol.vAlign = innervAlign;

            return new RotatedShape(innerCenter.X, innerCenter.Y, size.width, size.height, inner.angle);
        }

        public TextAnnotationBase(IAnnotationParent context, GroupView ownerDefinition, IAnnotationGroupHost parent)
        : base(context, ownerDefinition)
        {
            this._parent = parent;
        }

        public IMarkerOptions symbol
        {
            get { return _rectangleBoxTextSymbolAnnotation().symbol; }
            set { _rectangleBoxTextSymbolAnnotation().symbol = value; }
        }

        /// <summary>
        /// The cast gives null when Annotation is not a TextAnnotationShape, and callers that use
        /// the result then throw.
        /// </summary>
        public TextAnnotationShape _rectangleBoxTextSymbolAnnotation()
        {
            return this.Annotation as TextAnnotationShape;
        }

        /// <summary>
        /// Re-read from the overlay view's definition on every call; null when the option is not an
        /// IAnnotationGroup.
        /// </summary>
        public IAnnotationGroup _option()
        {
            return this._getAnnotationOverlayView()._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as IAnnotationGroup;
        }

        /// <summary>
        /// Registers with the host's attachment manager under an encoded key and reports whether
        /// that succeeded; without a host it returns false.
        /// </summary>
        private bool _bindToParent()
        {
            if (this._parent != null)
            {
                AttachmentAgentManager manager = this._parent._hostAttachmentManager();
                bool bound = this._bindAttachmentManager(manager, TextResources.DecodeText("", 58893));
                if (bound)
                {
                    this.PlotView = this._parent._getParentView();
                }
                return bound;
            }
            return false;
        }

        /// <summary>
        /// The coordinate is ignored; binding to the parent is the only effect.
        /// </summary>
        public override void _bindCoordinateValue(IPoint2D coordinate)
        {
            _bindToParent();
        }

        public override void _bindPointView(ICartesianPointView pointView)
        {
            // The point's overlay list grows only after a successful binding, so an unbound view
            // never appears on the point.
            if (_bindToParent())
            {
                List<IOverlayView2> views = pointView._overlayItemViews();
                ArrayExtensions.Push<IOverlayView2>(views, new IOverlayView2[] { this });
            }
        }

        /// <summary>
        /// The style-provider name answers with this view. Other names go to the text shape first
        /// and reach the base only when the shape returns null.
        /// </summary>
        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == QueryInterfaces.I2dElementStyleProvider)
            {
                return this;
            }
            var result = _rectangleBoxTextSymbolAnnotation().queryInterface(name);
            if (result != null)
            {
                return result;
            }

            return base.queryInterface(name);
        }
        public string Text2
        {
            // A style value named text takes precedence over the group option's text.
            get { return NullableConversions._toStringOrNull(this.GetStyleValue("text", _option().text, false)); }
        }
        public TextStyle textStyle
        {
            get
            {
                // Returns null when no textStyle style value exists; otherwise builds new
                // TextStyleOptions from it on each read.
                var option = this.GetStyleValue(nameof(textStyle), null, false);
                if (option == null)
                {
                    return null;
                }
                var result = new TextStyleOptions(default(JsonElement?), default(bool?));
                PolygonHelper.PopulateFromDictionary(result, option);
                return result;
            }
        }
    }
}
