/*
 * An overlay that places one textbox annotation on each cartesian point named by its option's
 * point path. Item views are built once per point but not stored here. Every query re-parses the
 * point path and gathers, from each point's _overlayItemViews list, the textbox views whose
 * overlay view is this one. Using data initializes and formats those views, and the bounding
 * rectangle is the union of the visible ones.
 */
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TextGroupOverlayView : AnnotationOverlayBase3<IPlotViewBase, IAnnotationDefinition, IAnnotationView>, IBoundingRectProvider, IInterfaceQuery
    {
        public TextGroupOverlayView(IPlotViewBase plotView, IAnnotationDefinition overlayDefinition) : base(plotView, overlayDefinition)
        {
        }

        private List<IChartPointView> GetPointViews()
        {
            var points = ChartGeometryHelpers._parsePointPath(Owner, definition._getAnnotationOverlayOption().pointPath);

            // A point path that parses to null is treated as no points.
            return points != null ? points : new List<IChartPointView>();
        }

        protected TextAnnotationViewBase CreateItemView(CartesianPointView point)
        {
            return this.CreateItemView(this, point);
        }
        private TextAnnotationViewBase CreateItemView(TextGroupOverlayView textAnnotationOverlayView, ICartesianPointView pointView)
        {
            // Only the "Textbox" annotation type yields a view; any other type gives null.
            return textAnnotationOverlayView.AnnotationType() == "Textbox" ? new TextboxAnnotationView(textAnnotationOverlayView, pointView) : null;
        }

        public override void _buildOverlayItemViews()
        {
            foreach (var point in this.GetPointViews())
            {
                // Non-cartesian points are skipped, and the returned view is discarded here; its
                // constructor is what binds it to the point.
                if (point is CartesianPointView)
                {
                    this.CreateItemView((point as CartesianPointView));
                }
            }
        }
        public override void useData()
        {
            foreach (var itemview in this._getAnnotationOverlayItemViews())
            {
                // Initialize comes first because in TextboxAnnotationView it resets the symbol
                // from the option, and the conditional rules then override that symbol.
                itemview.initialize();
                itemview._runConditionalFormatRules();
            }
        }
        public override List<IAnnotationView> _getAnnotationOverlayItemViews()
        {
            // A new list is built on every call, so the result follows the current point path and
            // point views.
            var rv = new List<IAnnotationView>();
            foreach (var overlayItemDef in this.GetPointViews())
            {
                if (overlayItemDef is CartesianPointView)
                {
                    foreach (var overlayItemView in ((overlayItemDef as
                      CartesianPointView)._overlayItemViews()))
                    {
                        var view = this.AsOwnItemView(overlayItemView);
                        if (view != null)
                        {
                            rv.Add(view);
                        }
                    }
                }
            }
            return rv;
        }
        protected TextboxAnnotationView AsOwnItemView(IOverlayView2 overlayItemView)
        {
            // Casting both sides to object forces a reference comparison; views owned by other
            // overlays, or views that are not TextboxAnnotationView, yield null.
            return (object)overlayItemView._getOverlayView() == (object)this ? (overlayItemView as TextboxAnnotationView) : null;
        }
        public IRectangle _getBoundingRectangle()
        {
            var boundingRectangles = new List<IRectangle>();
            foreach (var overlayItemView in this._getAnnotationOverlayItemViews())
            {
                if (overlayItemView._isVisible())
                {
                    // Only visible views that answer "LayoutIfVisible" with a bounding-rectangle
                    // provider contribute.
                    var layoutIfVisible = (overlayItemView.queryInterface("LayoutIfVisible") as IBoundingRectProvider);
                    if (layoutIfVisible != null)
                    {
                        boundingRectangles.Add(layoutIfVisible._getBoundingRectangle());
                    }
                }
            }

            // With no contributing view the result is null; otherwise it is one rectangle
            // enclosing all collected ones.
            return boundingRectangles.Count > 0 ? RectangleUtil._unionOfRectangles(boundingRectangles.ToArray()) : null;
        }

        /// <summary>
        /// Answers "TextAnnotationOverlayView" with a packed wrapper of this view, and sends other
        /// names to the base.
        /// </summary>
        public override IInterfaceQuery queryInterface(string pstrInterfaceName) => pstrInterfaceName == "TextAnnotationOverlayView" ? BoundedItem.Pack(this) : base.queryInterface(pstrInterfaceName);
    }
}
