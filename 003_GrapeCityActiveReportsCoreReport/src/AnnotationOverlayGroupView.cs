/*
 * Builds and manages the annotation overlay for a cartesian plot: a group view is created for each
 * cartesian group of the owning plot, and the overlay exposes item views that are initialized,
 * measured and unioned into one bounding rectangle. The item view classes turn one annotation
 * option into a concrete annotation object, and each comes in a default and an owned variant that
 * differ only in how the id is formed. Sized, image and path variants read the option and style
 * values, then copy width, height and rotation onto the annotation whenever it changes. Image
 * items also take a default size from the parent element at layout time, and path items resolve
 * named presets into paths and a join point in their constructor.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Represent a collection of overlay items.
    /// </summary>
    internal abstract class AnnotationOverlayGroupView<T> : AnnotationOverlayBase3<T, IAnnotationDefinition, IAnnotationView>, IAnnotationParent, IAnnotationViewDefinition, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding, IOverlayView, IBoundingRectProvider, IRangePolicyProvider where T : ICartesianPlotView
    {
        /// <summary>
        /// Item views returned by _getAnnotationOverlayItemViews and iterated by useData and
        /// _getBoundingRectangle; it is created empty in the constructor.
        /// </summary>
        private readonly List<IAnnotationView> itemViews;
        /// <summary>
        /// Group views, replaced as a whole by each call to _buildOverlayItemViews rather than
        /// appended to.
        /// </summary>
        private List<GroupView> groupViews;

        public AnnotationOverlayGroupView(T a, IAnnotationDefinition b) : base(a, b) {
            itemViews = new List<IAnnotationView>();
            groupViews = new List<GroupView>();
        }

        /// <summary>
        /// Each item view is initialized first and only then has its conditional format rules run,
        /// so the rules see an initialized view.
        /// </summary>
        public override void useData() {
            List<IAnnotationView> a = _getAnnotationOverlayItemViews();

            using (List<IAnnotationView>.Enumerator b = a.GetEnumerator()) {
                while (b.MoveNext()) {
                    IAnnotationView c = b.Current;
                    c.initialize();
                    c._runConditionalFormatRules();
                }
            }
        }

        /// <summary>
        /// Returns the group views through ArrayExtensions.asArray instead of handing back the
        /// field directly.
        /// </summary>
        public List<GroupView> _getGroupViews() {
            return ArrayExtensions.asArray<GroupView>(groupViews);
        }

        public override List<IAnnotationView> _getAnnotationOverlayItemViews()
        {
            return itemViews;
        }

        /// <summary>
        /// Rebuilds the group list from the owner's current groups, so views from a previous build
        /// are dropped.
        /// </summary>
        public override void _buildOverlayItemViews() {
            var a = BuildGroupViews();
            groupViews = a;
        }

        /// <summary>
        /// Walks the owner's cartesian group views and collects one group view per group, in
        /// traversal order, skipping any null result.
        /// </summary>
        protected List<GroupView> BuildGroupViews() {
            var a = this;
            var b = new List<GroupView>();

            // The traversal callback's second argument is ignored, and null is passed as the final
            // argument to the traversal.
            Owner._traverseCartesianGroupView<IEventState>((f, g) => {
                var c = a.CreateGroupView(f);

                if(c != null) {
                    ArrayExtensions.Push(b, new GroupView[] { c });
                }
            }, null);

            return b;
        }


        /// <summary>
        /// Each cartesian group gets an AnnotationGroupView that holds this overlay as its parent.
        /// </summary>
        protected GroupView CreateGroupView(ICartesianGroupView a) {
            return new AnnotationGroupView(this, a);
        }

        /// <summary>
        /// Unions the bounding rectangles of the visible item views that expose a
        /// bounding-rectangle provider, and returns null when none qualify.
        /// </summary>
        public IRectangle _getBoundingRectangle() {
            var a = new List<IRectangle>();

            using (List<IAnnotationView>.Enumerator b = _getAnnotationOverlayItemViews().GetEnumerator()) {
                while (b.MoveNext()) {
                    IAnnotationView c = b.Current;

                    // Hidden items are left out so they never enlarge the overlay's bounds.
                    if(!c._isVisible()) {
                        continue;
                    }

                    // An item that does not answer this interface query with a provider
                    // contributes no rectangle.
                    var d = c.queryInterface("dkk") as IBoundingRectProvider;

                    if(d == null) {
                        continue;
                    }

                    ArrayExtensions.Push(a, new IRectangle[] { d._getBoundingRectangle() });
                }
            }

            // Null is returned rather than a union of an empty set; for example, three items of
            // which one is hidden and one has no provider yield the rectangle of the remaining
            // item alone.
            if(a.Count > 0) {
                return RectangleUtil._unionOfRectangles(ArrayExtensions.toArray<IRectangle>(a));
            }

            return null;
        }

        /// <summary>
        /// One query key returns this overlay packed as a BoundedItem, and every other key is
        /// handed to the base class.
        /// </summary>
        public override IInterfaceQuery queryInterface(string a) {
            if(a == "aqi") {
                return BoundedItem.Pack(this);
            }

            return base.queryInterface(a);
        }

        public ICartesianPlotView _getCartesianPlotView() {
            return Owner as ICartesianPlotView;
        }

        /// <summary>
        /// Each call returns a new AnnotationOverlayRangeProvider bound to this overlay.
        /// </summary>
        public IRangeCalculator buildRangePolicy() {
            return new AnnotationOverlayRangeProvider(this);
        }
    }

    /// <summary>
    /// Provide default annotation item view.
    /// </summary>
    internal abstract class SizedAnnotationOverlayView : CoordinateAnnotationItemView, IShapeOverlay, IOverlayItem, IElementView, IChartBinding, IInterfaceQuery {

        /// <summary>
        /// Base for sized label annotations, whose size and rotation come from an option that must
        /// be an ISizedLabel, with style values able to override it.
        /// </summary>
        public SizedAnnotationOverlayView(IAnnotationParent a, GroupView b) : base(a, b) { }

        /// <summary>
        /// Converted with _toNumber, so unlike angle this always yields a number; if the option is
        /// not an ISizedLabel the cast gives null and reading a.height throws.
        /// </summary>
        public double height {
            get {
                var a = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as ISizedLabel;
                return ScriptOperators._toNumber(GetStyleValue("ckTain", a.height, false));
            }
        }

        public double width {
            get {
                var a = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as ISizedLabel;
                return ScriptOperators._toNumber(GetStyleValue("ckTain", a.width, false));
            }
        }

        /// <summary>
        /// Angle stays nullable, so an absent rotation is passed on as null rather than as zero.
        /// </summary>
        public double? angle {
            get {
                var a = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as ISizedLabel;
                return NullableConversions._toNumberOrNull(GetStyleValue("bVfndtmpsznhfq", a.angle, false));
            }
        }

        /// <summary>
        /// The new annotation takes its position and placement from the overlay option at creation
        /// time.
        /// </summary>
        protected override IAnnotation CreateOverlayDefinition() {
            return new ConnectionPointRenderer {
                position = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().position,
                placement = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().placement
            };
        }

        /// <summary>
        /// Copies the current style-resolved width, height and angle onto the annotation each time
        /// it changes, so later option or style edits show up.
        /// </summary>
        protected override void OnAnnotationChanged(IAnnotation a) {
            ((ConnectionPointRenderer)a).width = width;
            ((ConnectionPointRenderer)a).height = height;
            ((ConnectionPointRenderer)a).rotate = angle;
        }
    }

    /// <summary>
    /// Text annotation that is not tied to a data point.
    /// </summary>
    internal class AnnotationOverlayDefaultView : SizedAnnotationOverlayView {

        public AnnotationOverlayDefaultView(IAnnotationParent a, GroupView b) : base(a, b) {
        }

        /// <summary>
        /// The id joins a text prefix, the owner id and the owner's current item view count, so it
        /// depends on how many item views exist when it is computed.
        /// </summary>
        protected override string ComputeId() {
            return PolygonHelper.SerializeValue("text_" + Owner.GetId() + Owner._getAnnotationOverlayItemViews().Count.ToString());
        }
    }

    /// <summary>
    /// Text annotation tied to one data point, whose id combines that point with the owner.
    /// </summary>
    internal class AnnotationOverlayOwnedView : SizedAnnotationOverlayView {

        /// <summary>
        /// Data point this annotation belongs to, used only to form the id.
        /// </summary>
        protected readonly ICartesianPointView sourceView;

        public AnnotationOverlayOwnedView(IAnnotationParent a, GroupView b, ICartesianPointView c) : base(a, b) {
            sourceView = c;
        }

        /// <summary>
        /// Point id comes before owner id, so the same overlay yields a different id for each
        /// point.
        /// </summary>
        protected override string ComputeId() {
            return PolygonHelper.SerializeValue("text_" + sourceView.GetId() + Owner.GetId());
        }
    }

    /// <summary>
    /// Base for image annotations: the source, size and angle come from an IImageLabel option
    /// through style values, and the drawn image size is settled at layout time.
    /// </summary>
    internal abstract class ImageAnnotationViewBase : CoordinateAnnotationItemView, IImageOverlay, IOverlayItem, IElementView, IChartBinding, IInterfaceQuery {
        /// <summary>
        /// Image size worked out during layout; it starts from the option and may be replaced by
        /// AnnotationLayoutHelper before being copied to the annotation.
        /// </summary>
        private double? innerHeight;
        private double? innerWidth;

        public ImageAnnotationViewBase(IAnnotationParent a, GroupView b) : base(a, b) {
        }

        /// <summary>
        /// Set by AnnotationLayoutHelper when no explicit height is given.
        /// </summary>
        public void _setInnerHeight(double? a) {
            innerHeight = a;
        }

        public void _setInnerWidth(double? a) {
            innerWidth = a;
        }

        /// <summary>
        /// The image source is resolved through style values and passed to the image provider in
        /// OnAnnotationChanged.
        /// </summary>
        public string source {
            get {
                IImageLabel a = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as IImageLabel;
                return NullableConversions._toStringOrNull(GetStyleValue("source", a.source, false));
            }
        }

        public double? height {
            get {
                IImageLabel a = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as IImageLabel;
                return NullableConversions._toNumberOrNull(GetStyleValue("height", a.height, false));
            }
        }

        public double? width {
            get {
                IImageLabel a = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as IImageLabel;
                return NullableConversions._toNumberOrNull(GetStyleValue("width", a.width, false));
            }
        }

        public double? angle {
            get {
                IImageLabel a = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as IImageLabel;
                return NullableConversions._toNumberOrNull(GetStyleValue("angle", a.angle, false));
            }
        }

        /// <summary>
        /// Returns null if the annotation is not an ImageAnnotationOptions.
        /// </summary>
        public ImageAnnotationOptions _positionImageAnnotation() {
            return Annotation as ImageAnnotationOptions;
        }

        /// <summary>
        /// Position and placement are copied from the option when the annotation is created.
        /// </summary>
        protected override IAnnotation CreateOverlayDefinition() {
            return new ImageAnnotationOptions {
                position = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().position,
                placement = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().placement
            };
        }

        /// <summary>
        /// Rotation comes from the styled angle, and the image info is looked up again from the
        /// current source on every change.
        /// </summary>
        protected override void OnAnnotationChanged(IAnnotation a) {
            ((ImageAnnotationOptions)a).rotate = angle;
            _positionImageAnnotation().image = Owner._getDefinition()._imageProvider.getImageInfo(source);
        }

        /// <summary>
        /// Resets the inner size to the option's width and height before each layout, so a size
        /// taken from the parent in an earlier pass does not carry over.
        /// </summary>
        protected override void OnLayoutChanged() {
            var a = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as IImageLabel;
            innerWidth = a.width;
            innerHeight = a.height;
            // The helper may replace the inner width or height with a dimension of the parent
            // element when no explicit size is set.
            AnnotationLayoutHelper._layout(this);

            // The final inner size, taken from the option or from the parent, is written onto the
            // image annotation.
            var c = _positionImageAnnotation();
            c.imageWidth = innerWidth;
            c.imageHeight = innerHeight;
        }
    }

    /// <summary>
    /// Image annotation that is not tied to a data point; its id uses an image prefix and the
    /// owner's current item view count.
    /// </summary>
    internal class ImageAnnotationDefaultView : ImageAnnotationViewBase {
        public ImageAnnotationDefaultView(IAnnotationParent a, GroupView b) : base(a, b) {
        }

        protected override string ComputeId() {
            return PolygonHelper.SerializeValue("image_" + Owner.GetId() + Owner._getAnnotationOverlayItemViews().Count.ToString());
        }
    }

    /// <summary>
    /// Image annotation tied to a data point, with the id formed from the point and the owner.
    /// </summary>
    internal class ImageAnnotationOwnedView : ImageAnnotationViewBase {

        protected readonly ICartesianPointView sourceView;

        public ImageAnnotationOwnedView(IAnnotationParent a, GroupView b, ICartesianPointView c) : base(a, b) {
            sourceView = c;
        }

        /// <summary>
        /// Point id first, then owner id, giving one id for each point in the overlay.
        /// </summary>
        protected override string ComputeId() {
            return PolygonHelper.SerializeValue("image_" + sourceView.GetId() + Owner.GetId());
        }
    }

    internal class AnnotationLayoutHelper {
        /// <summary>
        /// Fills in a missing image width or height from the parent element: along the width when
        /// axes are not swapped and along the height when they are, except for symbol points, whose
        /// choice also depends on axis mode and placement.
        /// </summary>
        public static void _layout(ImageAnnotationViewBase a) {
            var b = a._cartesianAnnotationOverlayView()._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as IImageLabel;
            var c = a.parent;

            // For a rotated layout parent, a zero rectangle dimension is ignored, so the option
            // size is kept.
            if (c is RotatedLayoutContext) {
                if (!a.width.HasValue && !((c as RotatedLayoutContext)._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._isSwapedAxes())) {
                    var e = (c as RotatedLayoutContext)._getRectangle().width;
                    if (e != 0) {
                        a._setInnerWidth(e);
                    }
                }

                if (!a.height.HasValue && (c as RotatedLayoutContext)._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._isSwapedAxes()) {
                    var f = (c as RotatedLayoutContext)._getRectangle().height;

                    if (f != 0) {
                        a._setInnerHeight(f);
                    }
                }

                return;
            }

            // For a funnel parent, the funnel polygon's top width is used for the width or the
            // height, and unlike the other cases a zero value is still applied.
            if (c is FunnelSeriesView) {
                if (!a.width.HasValue && !((c as FunnelSeriesView)._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._isSwapedAxes())) {
                    a._setInnerWidth((c as FunnelSeriesView)._getFunnelPolygon().topWidth());
                }

                if (!a.height.HasValue && (c as FunnelSeriesView)._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._isSwapedAxes()) {
                    a._setInnerHeight((c as FunnelSeriesView)._getFunnelPolygon().topWidth());
                }

                return;
            }

            // For a symbol data point, the flag chooses between filling the width (true) and the
            // height (false).
            if (c is SymbolDataPointView) {
                // Width is the default choice, and it is kept whenever the axis mode equals either
                // of the two values tested below.
                var g = true;
                var h = (c as SymbolDataPointView)._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();

                // For any other axis mode, placement 0 with swapped axes, or placement 1 or 3,
                // switches the fill to height.
                if ((int)h != ChartDataLoader.GetIntValue(3) && (int)h != 1) {
                    if ((int)b.placement == 0 && (c as SymbolDataPointView)._getCartesianSeriesView()._getCartesianGroupView()._getCartesianPlotView()._isSwapedAxes()) {
                        g = false;
                    }

                    if ((int)b.placement == 1 || (int)b.placement == 3) {
                        g = false;
                    }
                }

                // For example, with no explicit width, the flag still true and a point rectangle
                // 12 wide, the inner width becomes 12; a width of 0 leaves it unchanged.
                if (!a.width.HasValue && g) {
                    var i = (c as SymbolDataPointView)._getRectangle().width;

                    if (i != 0) {
                        a._setInnerWidth(i);
                    }
                }

                // Only one of the two dimensions is ever filled, because both checks depend on the
                // same flag.
                if (!a.height.HasValue && !g) {
                    var j = (c as SymbolDataPointView)._getRectangle().height;

                    if (j != 0) {
                        a._setInnerHeight(j);
                    }
                }
            }

            return;
        }
    }

    /// <summary>
    /// Base for path annotations: a list of path strings from an IPathsAnnotationOption is turned
    /// into path objects and a join point, which are copied onto a PathElement annotation.
    /// </summary>
    internal abstract class PathsAnnotationViewBase : CoordinateAnnotationItemView, IBoxOverlay, IOverlayItem, IElementView, IChartBinding, IInterfaceQuery {
        /// <summary>
        /// Join point for the paths: taken from the option's join text when it parses, otherwise
        /// from the first preset found in the path list, and otherwise left null.
        /// </summary>
        private IPoint joinPoint;
        private readonly List<IPath> paths;
        private double widthValue;
        private double heightValue;
        private double? angleValue;
        /// <summary>
        /// Named presets: a path string equal to a key is replaced by that preset's Title
        /// expression and may also supply its Source point as the join.
        /// </summary>
        private readonly Dictionary<string, ChartItemInfo> presetPaths;

        /// <summary>
        /// The size and angle are copied from the option before the paths are built, and the paths
        /// are built before UpdatePathsAnnotation reads them.
        /// </summary>
        public PathsAnnotationViewBase(IAnnotationParent a, GroupView b) : base(a, b) {
            paths = new List<IPath>();
            var c = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as IPathsAnnotationOption;

            width = c.width;
            angle = c.angle;
            height = c.height;
            presetPaths = new Dictionary<string, ChartItemInfo>() { 
                { "pathMarker", new ChartItemInfo("pathMarker", "head", new Point2D(ChartDataLoader.GetDoubleValue(54), ChartDataLoader.GetDoubleValue(27))) },
                { "pathCurve", new ChartItemInfo("pathCurve", "coneDown", new Point2D(ChartDataLoader.GetDoubleValue(54), ChartDataLoader.GetDoubleValue(27))) },
                { "coniNull_imak", new ChartItemInfo("coniNull_imak", "coniMap", new Point2D(ChartDataLoader.GetDoubleValue(54), 0)) }
            };
            // Must run after presetPaths is filled, since preset lookup depends on it.
            BuildPaths();
            UpdatePathsAnnotation();
        }

        /// <summary>
        /// Plain stored values set from the option in the constructor; unlike the sized and image
        /// views they are not read through style values.
        /// </summary>
        public double height {
            get {
                return heightValue;
            }

            set {
                if(heightValue != value){
                    heightValue = value;
                }
            }
        }

        public double width {
            get {
                return widthValue;
            }

            set {
                if(widthValue != value) {
                    widthValue = value;
                }
            }
        }

        /// <summary>
        /// The angle stays nullable, so a missing rotation is passed on as null.
        /// </summary>
        public double? angle {
            get {
                return angleValue;
            }

            set {
                var a = angleValue;
                var b = value;

                if(  a != b ) {
                    angleValue = value;
                }
            }
        }

        public List<IPath> GetPaths() {
            return paths;
        }

        public IPoint GetJoin() {
            return joinPoint;
        }

        public PathElement _pathsAnnotation() {
            return Annotation as PathElement;
        }

        protected override IAnnotation CreateOverlayDefinition() {
            return new PathElement {
                position = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().position,
                placement = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption().placement,
            };
        }

        /// <summary>
        /// Copies the join point, the path list and the fill type, line cap and line join from the
        /// option onto the path annotation, which has to exist by the time the constructor runs.
        /// </summary>
        private void UpdatePathsAnnotation() {
            var a = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as IPathsAnnotationOption;
            var b = _pathsAnnotation();
            b.join = GetJoin();
            b.paths = GetPaths();
            b.fillType = a.fillType;
            b.lineCap = a.lineCap;
            b.lineJoin = a.lineJoin;
        }

        /// <summary>
        /// With a null path list nothing is built, leaving the paths empty and the join null.
        /// </summary>
        private void BuildPaths() {
            IPath d;
            var a = Owner._getAnnotationOverlayDefinition()._getAnnotationOverlayOption() as IPathsAnnotationOption;
            var b = a.path;

            // An explicit join from the option is parsed first, so it wins over any join a preset
            // could supply.
            if (b != null) {
                var c = presetPaths;
                var e = a.join;

                // Null and empty join strings are both skipped, and a parse that returns null also
                // leaves the join unset.
                if(e != null) {
                    if (e != "") {
                        var f = ChartGeometryHelpers._parseCoordinateValue(e);

                        if (f != null) {
                            joinPoint = new Point2D(f.X, f.Y);
                        }
                    }
                }

                // Paths are added in the order of the option's list.
                using (List<string>.Enumerator g = b.GetEnumerator()) {
                    while (g.MoveNext()) {
                        string h = g.Current;

                        // A string that is not a preset key is treated as a path expression and
                        // built directly.
                        if (!PolygonHelper.DictionaryContains<string>(c, h)) {
                            d = ChartPathBuilder._defaultPathBuilder._buildPathFromExpression(h);
                            List<IPath> i = paths;
                            IPath[] j = new IPath[1] { d };
                            ArrayExtensions.Push<IPath>(i, j);
                            continue;
                        }

                        // A preset key is built from the preset's Title expression rather than
                        // from the key itself.
                        ChartItemInfo f = DictionaryExtensions.GetOrDefault<string, ChartItemInfo>(c, h);
                        d = ChartPathBuilder._defaultPathBuilder._buildPathFromExpression(f.Title);

                        List<IPath> k = paths;
                        IPath[] l = new IPath[1] { d };
                        ArrayExtensions.Push<IPath>(k, l);

                        // Only the first preset fills a missing join, and it gets a clone so that
                        // the stored preset point is never shared; for example, the list of a
                        // preset key followed by a plain expression, with no join, gives two paths
                        // and a copy of that preset's point.
                        if (joinPoint == null) {
                            joinPoint = f.Source.clone();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pushes the stored angle, width and height onto the path annotation each time it changes.
        /// </summary>
        protected override void OnAnnotationChanged(IAnnotation a) {
            ((PathElement)a).rotate = angle;
            ((PathElement)a).width = width;
            ((PathElement)a).height = height;
        }
    }

    /// <summary>
    /// Path annotation that is not tied to a data point; its id uses a paths prefix and the owner's
    /// current item view count.
    /// </summary>
    internal class PathsAnnotationDefaultView : PathsAnnotationViewBase {
        public PathsAnnotationDefaultView(IAnnotationParent a, GroupView b) : base(a, b) {
        }

        protected override string ComputeId() {
            return PolygonHelper.SerializeValue("paths_" + Owner.GetId() + Owner._getAnnotationOverlayItemViews().Count.ToString());
        }
    }

    /// <summary>
    /// Path annotation tied to a data point, with the id formed from the point and the owner.
    /// </summary>
    internal class PathsAnnotationOwnedView : PathsAnnotationViewBase {

        protected readonly ICartesianPointView sourceView;

        public PathsAnnotationOwnedView(IAnnotationParent a, GroupView b, ICartesianPointView c) : base(a, b) {
            sourceView = c;
        }

        /// <summary>
        /// Point id first, then owner id, so each point yields a different id within the overlay.
        /// </summary>
        protected override string ComputeId() {
            return PolygonHelper.SerializeValue("paths_" + sourceView.GetId() + Owner.GetId());
        }
    }
}
