/*
 * Base class for an axis-bound chart element that holds an aggregated value, its parent axis view,
 * the point views it covers, a layout shape and a base value. Hit testing asks the current shape,
 * which _layout can replace after construction. _tracker reads the tracker definitions from the
 * parent axis's option and asks the virtual BuildTracker for each one, keeping only non-null
 * results, so subclasses decide which tracker shapes exist. queryInterface returns the element
 * itself for data label, tooltip and tracker queries.
 */
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Basic;
using System.Collections.Generic;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    abstract class ChartElement5 : IAxisTick, IElementView, IChartBinding, IInterfaceQuery, IPointGroup, ITooltipContentHost, ITrackerContainer, IContainable
    {
        /// <summary>
        /// May be null; GetTrackerDefinitions and GetTooltip then fall back to an empty list and
        /// null instead of reading the axis definition.
        /// </summary>
        private readonly IAxisView _parent;
        /// <summary>
        /// Only stored and read back through _setTick and _getTick; the constructor does not set
        /// it, so it starts at 0.
        /// </summary>
        private double _tick;
        /// <summary>
        /// Subclasses cast this to the shape type their constructor required, so a replacement
        /// passed to _layout should be of that same type.
        /// </summary>
        protected ShapeBase shape;
        /// <summary>
        /// Passed on to the subclasses' line trackers, where it serves as an x coordinate, a y
        /// coordinate or an angle, depending on the subclass.
        /// </summary>
        protected readonly double baseValue;
        private List<IChartPointView> _pointViewList;

        public ElementType ElementType { get; private set; }

        /**
         * @constructor
         * @param value
         * @param parent
         * @param pointViews
         * @param shape
         * @param baseValue
         */
        public ChartElement5(AggregateValue value, IAxisView parent, List<IChartPointView> pointViews, ShapeBase shape, double baseValue)
        {
            this.value = value;
            this.baseValue = baseValue;
            _parent = parent;
            this.shape = shape;
            _pointViews = pointViews;
            // Every element built through this constructor reports the Axis element type; the
            // setter is private.
            ElementType = ElementType.Axis;
        }

        /**
         * get point views
         */
        public List<IChartPointView> _pointViews
        {
            get
            {
                return _pointViewList;
            }
            private set
            {
                _pointViewList = value;
            }
        }

        /**
         * @param point
         */
        public bool contains(IPoint point)
        {
            return GeometryUtils._shapeContainsPoint(shape, point);
        }

        /**
         * layout
         * @param newShape
         */
        public void _layout(ShapeBase newShape)
        {
            // contains and any trackers built afterwards read shape at call time, so both follow
            // the new layout.
            shape = newShape;
        }

        /**
         * get parent
         */
        public IElementView parent
        {
            get
            {
                return _parent;
            }
        }

        /**
         * get _tick
         */
        public double _getTick()
        {
            return _tick;
        }
        /**
         * set _tick
         * @param tick
         */
        public void _setTick(double tick)
        {
            _tick = tick;
        }

        protected List<ITracker> GetTrackerDefinitions()
        {
            // Without a parent there are no tracker definitions, so _tracker returns an empty
            // list.
            if (_parent != null)
                return _parent._getDefinition()._option.trackers;
            return new List<ITracker>();
        }

        protected TooltipOption GetTooltip()
        {
            if (_parent != null)
                return _parent._getDefinition()._option.tooltip;
            return null;
        }

        public virtual Orientation _orientation
        {
            get
            {
                return Orientation.Horizontal;
            }
        }

        /// <summary>
        /// Returns null unconditionally, so the element supplies no tooltip content of its own even
        /// though it answers tooltip queries.
        /// </summary>
        public TooltipContent _tooltipContent()
        {
            return null;
        }

        public List<IHitTracker> _tracker()
        {
            var _trackers = GetTrackerDefinitions();
            List<IHitTracker> _ans = new List<IHitTracker>();
            // Example: given one band and one line definition, a RectangleElement keeps only the
            // band result, because its BuildTracker returns null for the line.
            foreach (var _tracker in _trackers)
            {
                var _trackerAxis = BuildTracker(_tracker);
                if (_trackerAxis != null)
                {
                    ArrayExtensions.Push(_ans, new[] { _trackerAxis });
                }
            }
            return _ans;
        }

        /// <summary>
        /// The default builds no tracker; subclasses override it for the tracker types they
        /// support.
        /// </summary>
        protected virtual IHitTracker BuildTracker(ITracker tracker)
        {
            return null;
        }

        public AggregateValue value { get; private set; }

        public List<IChartItem> points
        {
            get
            {
                // Point views that are not IChartItem map to null and are then filtered out, so
                // points may hold fewer entries than _pointViews.
                return ArrayExtensions.filter(ArrayExtensions.Map(_pointViews, view =>
                {
                    if (view is IChartItem)
                        return view as IChartItem;
                    return null;
                }), x => x != null);
            }
        }

        public IInterfaceQuery queryInterface(string name)
        {
            // Any other query name returns null.
            if (name == _query._dataLabel || name == _query._tooltip || name == _query._tracker)
                return this;
            return null;
        }
    }
}
