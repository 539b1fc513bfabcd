/*
 * Presents the symbol of a legend item as a chart element whose geometry comes from the owning
 * legend item's symbol rectangle rather than being stored here. BuildShape turns that rectangle
 * into an unrotated shape for the shapes list, and _hitTest checks the same rectangle, so outline
 * and hit area follow the same bounds. Lookups by either hover query name return this object.
 */
using GrapeCity.ActiveReports.Rendering.Shapes;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Core;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Render;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ItemSymbolView : ChartElement4<LegendItemModel2>, SymbolModel, IElementView, IChartBinding, IInterfaceQuery, IShapeContainer
    {
        public ItemSymbolView(LegendItemModel2 owner)
            : base(owner)
        {
        }

        public ILegendItemView GetOwner()
        {
            return Owner;
        }

        public IShape BuildShape()
        {
            IRectangle val = GetOwner()._symbolRectangle();
            // Centre, width and height come straight from the rectangle with rotation 0, and a new
            // shape is built on every call, so the shapes list reflects the owner's current
            // rectangle.
            return new RotatedShape(val.center.X, val.center.Y, val.width, val.height, 0);
        }

        public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> predicate)
        {
            // Elements on other z-levels answer null without trying the base class.
            if (_zLevel != zLevel) return null;
            PlotElementInfo info = null;
            IRectangle val = GetOwner()._symbolRectangle();
            if (val != null && val.contains(point))
            {
                PlotElementInfo candidate = new PlotElementInfo(point, this, this, ElementType.LegendItemSymbol);
                // A point inside the symbol that the predicate rejects yields null; the base class
                // is consulted only when the point misses the rectangle or the rectangle is null.
                if (predicate == null || (predicate != null && predicate.predicate(candidate)))
                {
                    info = candidate;
                }
                return info;
            }
            return base._hitTest(point, zLevel, predicate);
        }

        public override IInterfaceQuery queryInterface(string name)
        {
            if (name == "query.ext.element.hover" || name == "ext.element.hover")
            {
                return this;
            }
            return base.queryInterface(name);
        }

        public ElementType ElementType
        {
            get
            {
                return ElementType.LegendItemSymbol;
            }
        }

        public IElementView parent
        {
            get
            {
                return GetOwner();
            }
        }

        public List<IShape> shapes
        {
            get
            {
                return new List<IShape>
                {
                    BuildShape()
                };
            }
        }
    }
}
