/*
 * Builds and lays out text annotations placed at chart coordinates on a cartesian plot, where
 * annotations that share a group name and a coordinate are merged into one host. For each point,
 * the overlay looks through the plot's overlays for an existing text item at the same coordinate
 * in the same group. If one is found, a new view attached to that host is created; otherwise a new
 * GroupedTextAnnotationView is created, which later items can find and use as their host. During
 * layout each host lays out its attached views, measures a box around all of them and shifts the
 * whole group together along the text direction.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class CartesianTextAnnotationOverlayView : AnnotationOverlayView, ITextAnnotationOverlay, IAnnotationParent, IAnnotationViewDefinition, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, IOverlayView
    {
        public CartesianTextAnnotationOverlayView(ICartesianPlotView a, ITextGroupDefinition b) : base(a, b)
        {
        }

        public ITextGroupDefinition _textAnnotationOverlayDefinition() => definition as ITextGroupDefinition;

        /// <summary>
        /// The new view is given its coordinate right after creation so that later host lookups can
        /// match against it.
        /// </summary>
        protected override IPointBindable CreateItemView(IPoint2D a, GroupView b)
        {
            IPointBindable c = CreateTextItemView(this, b, a);
            if (c != null)
            {
                c._bindCoordinateValue(a);
            }
            return c;
        }

        /// <summary>
        /// Returns the first text item view, in traversal order, whose group name is c and whose
        /// coordinate equals b, or null when none matches.
        /// </summary>
        private IAnnotationGroupHost FindGroupHost(IPlotViewBase a, IPoint2D b, string c)
        {
            ValueHolder<IAnnotationGroupHost> e = default;

            // The holder is created inline as the traversal argument, so e holds the same object
            // the callback writes into.
            a._traverseOverlayView<IViewHolder<IAnnotationGroupHost>>((d, f) =>
            {
                // Only overlays that are annotation definitions, annotation parents and text
                // annotation overlays all at once are searched.
                if (!(d is IAnnotationViewDefinition))
                {
                    return;
                }
                if (!(d is IAnnotationParent))
                {
                    return;
                }
                if (!(d is ITextAnnotationOverlay))
                {
                    return;
                }
                var g = d as ITextAnnotationOverlay;

                if (!(g._textAnnotationOverlayDefinition()._getTextGroupOverlayOption().groupName == c))
                {
                    return;
                }
                foreach (var h in g._getAnnotationOverlayItemViews())
                {
                    if (!(h is TextAnnotationItemView))
                    {
                        continue;
                    }
                    if (!CoordinateEqualityComparer._coordinateValueEqualityComparer._equalsWith(b, (h as TextAnnotationItemView)._coordinateValue()))
                    {
                        continue;
                    }
                    f.Value = h as TextAnnotationItemView;
                    // Setting the cancel flag stops the traversal, so the first matching item
                    // found becomes the host.
                    f._cancel = true;
                    break;
                }
            }, e = new ValueHolder<IAnnotationGroupHost>());

            return e.Value;
        }

        /// <summary>
        /// A null group name skips the host search, so the item always gets a new
        /// GroupedTextAnnotationView whose group name is null.
        /// </summary>
        private IPointBindable CreateTextItemView(ITextAnnotationOverlay a, GroupView b, IPoint2D c)
        {
            string d = a._textAnnotationOverlayDefinition()._getTextGroupOverlayOption().groupName;

            if (d != null)
            {
                IAnnotationGroupHost e = FindGroupHost(a._getCartesianPlotView(), c, d);
                if (e != null)
                {
                    // A view created here is attached to an existing host instead of becoming a
                    // host itself.
                    return new TextAnnotationView(a, b, e);
                }
            }

            return new GroupedTextAnnotationView(a, b, d);
        }

        /// <summary>
        /// All item layouts run inside one begin/restore transform pair, so transform changes made
        /// by an item do not remain after this method returns.
        /// </summary>
        protected override void LayoutContent(IRenderSurface a, IRenderState b)
        {
            a.beginTransform();
            foreach (var c in _getAnnotationOverlayItemViews())
            {
                // Items of other view types in the overlay are not laid out here.
                if (c is TextAnnotationItemView)
                {
                    (c as TextAnnotationItemView)._layout(a, b);
                }
            }
            a.restoreTransform();
        }
    }

    /// <summary>
    /// Base class for a text annotation that can also serve as a group host, keeping the attached
    /// box views and aligning them with its own text box after each layout.
    /// </summary>
    internal abstract class TextAnnotationItemView : CoordinateAnnotationItemView, IAnnotationGroupHost, IPointBindable, IScatterPointCoordinates, IAnnotationView, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, IChartElement, ITextOverlay, IOverlayItem
    {
        /// <summary>
        /// Views attached through _attach, in the order they were attached; each one is laid out
        /// and moved together with this annotation.
        /// </summary>
        private readonly List<IRectangleBoxTextAnnotationView> groupedViews;

        private readonly string groupName;
        /// <summary>
        /// Filled on first use by GetBaseStyle and then reused.
        /// </summary>
        private IStyle2 baseStyle;

        public TextAnnotationItemView(IAnnotationParent a, GroupView b, string c) : base(a, b)
        {
            groupedViews = new List<IRectangleBoxTextAnnotationView>();
            groupName = c;
        }

        /// <summary>
        /// A style value for the text takes precedence over the option's own text, and the result
        /// is converted to a string or null.
        /// </summary>
        public string Text2 => NullableConversions._toStringOrNull(GetStyleValue("_.textsymbol.option.text", option112().text, false));

        public TextStyle textStyle
        {
            get
            {
                // A null style value means the item has no per-item text style, and null is
                // returned instead of an empty style.
                object a = GetStyleValue("_.textsymbol.option.textStyle.NULL", null, false);
                if (a == null)
                {
                    return null;
                }
                var b = new TextStyleOptions(null, null);
                PolygonHelper.PopulateFromDictionary(b, a);
                return b;
            }
        }

        public List<IRectangleBoxTextAnnotationView> _getGroupedViews() => groupedViews;

        public string _groupName() => groupName;

        /// <summary>
        /// Null views and views already in the list are ignored, so each view is attached at most
        /// once.
        /// </summary>
        public void _attach(IRectangleBoxTextAnnotationView a)
        {
            if (a != null && ArrayExtensions.indexOf(groupedViews, a) == -1)
            {
                ArrayExtensions.Push(groupedViews, a);
            }
        }

        /// <summary>
        /// A new manager is built on every call; it wraps this view as the group attachment.
        /// </summary>
        public AttachmentAgentManager _hostAttachmentManager()
        {
            return new AttachmentAgentManager(new AnnotationGroupAttachment(this));
        }

        public IAnnotationItem option112()
        {
            // The overlay option is cast to IAnnotationItem, so a non-matching option yields null.
            object a = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption();

            return a as IAnnotationItem;
        }

        public TextBoxLayout _positionTextAnnotation() => Annotation as TextBoxLayout;

        /// <summary>
        /// Overflow, alignment, position, placement, angle and fixed width all come from the
        /// overlay option.
        /// </summary>
        protected override IAnnotation CreateOverlayDefinition()
        {
            var b = new TextBoxLayout(option112().textStyle.overflow, option112().textStyle.alignment)
            {
                position = option112().position,
                placement = option112().placement,
                rotate = option112().angle,
                fixedWidth = option112().width
            };

            return b;
        }

        /// <summary>
        /// Because the result is cached, the overlay option's style is read only on the first call,
        /// and later changes to it are not picked up by this view.
        /// </summary>
        private IStyle2 GetBaseStyle()
        {
            if (baseStyle == null)
            {
                baseStyle = StyleBuilder._buildStyle(null, "Arial", null, "#000000", 0, null, null);
                ChartOptionConverter._applyStyleOption(baseStyle, Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().style);
            }

            return baseStyle;
        }

        protected override void ApplyAnnotationStyle(IAnnotation a)
        {
            // A clone is changed so that the cached base style stays untouched across calls.
            IStyle2 b = ShapeStyleCloner._styleCloneMaker._cloneOf(GetBaseStyle());

            // Layers are applied in a fixed order: black 8 pt defaults, then the overlay's text
            // style, then the data point style model, then this item's own text style; each later
            // layer is applied on top of the ones before it.
            b.textFill = "#000000";
            b.fontSize = "8 pt";
            ChartOptionConverter._applyTextStyleOption(b, option112().textStyle);
            ChartOptionConverter._applyDataPointStyleOption(b, internalStyleModel);
            ChartOptionConverter._applyTextStyleOption(b, textStyle);

            a._applyCustomStyle(b);
        }

        protected override void OnAnnotationChanged(IAnnotation a)
        {
            TextBoxLayout b = a as TextBoxLayout;
            string c = Text2;

            // Text recognized as an Excel expression is evaluated directly and never goes through
            // bound-value parsing.
            if (ExcelExpression._isExcelExpression(c))
            {
                b.text = _parseExcelExpression(c);
                return;
            }

            b.text = ChartGeometryHelpers._parseTextBoundValues(_getParentView(), c);
        }

        protected override void OnLayoutChanged()
        {
            // Limits the text box width to the full width of the plot rectangle.
            _positionTextAnnotation().maxWidth = _cartesianAnnotationOverlayView()._getCartesianPlotView()._rectangle().width;
        }

        protected override void LayoutContent(IRenderSurface a, IRenderState b)
        {
            // The base layout runs first, so this annotation's own box is in place before the
            // grouped views are aligned to it.
            base.LayoutContent(a, b);
            AlignGroupedViews(a, b);
        }

        private void AlignGroupedViews(IRenderSurface a, IRenderState b)
        {
            IPoint e = default;
            RotatedShape f = default;
            double g = default, h = default;
            Vector2D2 i = default, j = default;

            // Grouped views are laid out first so that their shapes are current when the outer box
            // is measured.
            foreach (var k in groupedViews)
            {
                k._layout(a, b);
            }

            RotatedShape c = _positionTextAnnotation()._toShape();
            if (c == null)
            {
                return;
            }
            // d is the box that encloses this annotation's shape and every grouped view; e is its
            // center.
            RotatedShape d = AnnotationGroupAttachment._calcOutterBox(c, groupedViews);

            e = d.center;

            // A copy of this annotation's layout, sized to the outer box, shows where a box that
            // size would be centered (f.center).
            Legends.Annotation m = Legends.Annotation._createTemplateFrom(_positionTextAnnotation());
            m.width = d.Size.width;
            m.height = d.Size.height;
            m._layout(a, b);

            f = m._toShape();

            // i is the unit vector along this annotation's angle; the projection of j onto i keeps
            // only the offset along the text direction and drops the offset across it. At angle 0,
            // i is (1,0), so for j of (10,-5) only 10 on x is kept, giving g of 10 and h of 0.
            i = new Vector2D2(MathHelper.cos(c.angle), MathHelper.sin(c.angle));
            j = Vector2D2.pointSub(e, f.center);
            IPoint l = Vector2D2.endPoint(e, i, j.Dot(i));
            g = l.X - e.X;
            h = l.Y - e.Y;

            // With no offset there is nothing to move.
            if (g == 0 && h == 0)
            {
                return;
            }

            (_positionTextAnnotation()._getMatrixTransformInfo() as IShapeBox).translate(g, h);

            // Each grouped view is moved by the same amount, so the group keeps its internal
            // arrangement.
            foreach (var n in groupedViews)
            {
                n._rectangleBoxTextSymbolAnnotation().__transformInfo().translate(g, h);
            }
        }
    }

    internal class GroupedTextAnnotationView : TextAnnotationItemView
    {
        public GroupedTextAnnotationView(IAnnotationParent a, GroupView b, string c) : base(a, b, c)
        {
        }

        protected override string ComputeId()
        {
            // The id includes the owner's current item count, so it depends on how many items the
            // owner holds when the id is computed.
            return PolygonHelper.SerializeValue("aqc__" + Owner.GetId() + Owner._getAnnotationOverlayItemViews().Count.ToString());
        }
    }

    internal class PointTextAnnotationView : TextAnnotationItemView
    {
        protected readonly ICartesianPointView pointView;

        public PointTextAnnotationView(IAnnotationParent a, GroupView b, ICartesianPointView c, string d) : base(a, b, d)
        {
            pointView = c;
        }

        protected override string ComputeId()
        {
            // The id combines the bound point's id with the owner's id.
            return PolygonHelper.SerializeValue("aqd__" + pointView.GetId() + Owner.GetId());
        }
    }

    /// <summary>
    /// Result holder passed through overlay traversal: the callback stores its find in Value and
    /// uses the inherited cancel flag to stop early.
    /// </summary>
    internal class ValueHolder<T0> : CancelableIndexArgs, IViewHolder<T0>, IEventState where T0 : IOverlayView2
    {
        private T0 value;

        public T0 Value
        {
            get
            {
                return value;
            }
            set
            {
                this.value = value;
            }
        }

        public ValueHolder()
        {
            Value = default(T0);
        }
    }

    internal class PointSeriesData : IPointCoordinates, IInterfaceQuery
    {
        private readonly List<double> xValues;

        private readonly List<double> yValues;

        /// <summary>
        /// Returns null unless both lists are non-null.
        /// </summary>
        public static IPointCoordinates Pack(List<double> a, List<double> b)
        {
            if (a != null)
            {
                if (b != null)
                {
                    return new PointSeriesData(a, b);
                }
            }
            return null;
        }

        protected PointSeriesData(List<double> a, List<double> b)
        {
            xValues = ArrayExtensions.slice(a);
            yValues = ArrayExtensions.slice(b);
        }

        public List<double> XValues() => ArrayExtensions.slice(xValues);

        public List<double> YValues() => ArrayExtensions.slice(yValues);

        /// <summary>
        /// Returns null for every interface name.
        /// </summary>
        public IInterfaceQuery queryInterface(string a) => null;
    }

    internal abstract class CoordinateAnnotationItemView : AnnotationOverlayBase, IPointBindable, IScatterPointCoordinates, IAnnotationView, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, IChartElement
    {
        /// <summary>
        /// Set by _bindCoordinateValue; null until a coordinate has been bound.
        /// </summary>
        private IPoint2D coordinate;

        public CoordinateAnnotationItemView(IAnnotationParent a, GroupView b) : base(a, b)
        {
        }

        /// <summary>
        /// Works on a clone of the bound coordinate; x and y style overrides replace its values
        /// only when both convert to numbers. For example, when only x has a numeric override, the
        /// clone is returned unchanged.
        /// </summary>
        public IPoint2D _coordinateValue()
        {
            double? b = default, c = default;

            if (coordinate != null)
            {
                IPoint2D a = coordinate._clone();

                b = NullableConversions._toNumberOrNull(GetStyleValue("_.AnnotationOverlayItem.option.x.NULL", a.X, true));
                c = NullableConversions._toNumberOrNull(GetStyleValue("_.AnnotationOverlayItem.option.y.NULL", a.Y, true));

                if (b.HasValue && c.HasValue)
                {
                    a.X = b.Value;
                    a.Y = c.Value;
                }

                return a;
            }
            return null;
        }

        /// <summary>
        /// Returns a single-element list with the resolved x, or null when no coordinate is bound.
        /// </summary>
        public override List<double> XValues()
        {
            IPoint2D a = _coordinateValue();
            if (a != null)
            {
                return new List<double>
                {
                    a.X
                };
            }

            return null;
        }

        /// <summary>
        /// Returns a single-element list with the resolved y, or null when no coordinate is bound.
        /// </summary>
        public override List<double> YValues()
        {
            IPoint2D a = _coordinateValue();
            if (a != null)
            {
                return new List<double>
                {
                    a.Y
                };
            }

            return null;
        }

        public AttachmentAgentManager _getAttachmentAgentManager()
        {
            return new AttachmentAgentManager(new PointAttachmentProvider(annotationView._getCartesianGroupView()));
        }

        public virtual void _bindPointView(ICartesianPointView a)
        {
            if (a != null)
            {
                AttachmentAgentManager b = a._getAttachmentAgentManager();
                // PlotView is assigned only when binding through the point's attachment manager
                // succeeds.
                if (_bindAttachmentManager(b, "_.AnnotationOverlayItem.BindPoint"))
                {
                    PlotView = a;
                }
            }
        }

        /// <summary>
        /// A null coordinate is ignored; otherwise the coordinate is stored whatever the binding
        /// call returns.
        /// </summary>
        public virtual void _bindCoordinateValue(IPoint2D a)
        {
            AttachmentAgentManager b = default;

            if (a != null)
            {
                b = _getAttachmentAgentManager();
                coordinate = a;

                _bindAttachmentManager(b, "_.AnnotationOverlayItem.CoordinateValue");
            }
        }

        public override IAnnotationParent _cartesianAnnotationOverlayView()
        {
            return _getAnnotationOverlayView() as IAnnotationParent;
        }

        public override bool _isVisible()
        {
            // A hidden bound plot view hides this annotation before any coordinate check is made.
            IView a = PlotView;

            if (a != null)
            {
                if (!a._isVisible())
                {
                    return false;
                }
            }

            IPoint2D b = _coordinateValue();

            if (b != null)
            {
                // Returns false when either axis range check returns true for the resolved
                // coordinate; only when both return false does the base visibility decide.
                if (IsInXAxisRange(b.X) || IsInYAxisRange(b.Y))
                {
                    return false;
                }
            }

            return base._isVisible();
        }

        public override IInterfaceQuery queryInterface(string a)
        {
            // The resolved coordinate is returned for this key only when Text equals "dynamic";
            // every other request goes to the base implementation.
            if (a == "_.AnnotationOverlay.CoordinateValue")
            {
                if (Text == "dynamic")
                {
                    return _coordinateValue();
                }
            }

            return base.queryInterface(a);
        }
    }
}
