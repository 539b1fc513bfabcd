/*
 * Base for chart view elements that belong to an owner view. It keeps a transform, a visibility
 * flag and two z-ordering numbers, and draws through the surface's drawGroup. _render returns
 * early when the element is hidden. Otherwise it adds a positive z level to the state's list of
 * levels. If that level is not the one being drawn, it only calls RenderAfter; if it is, it hands
 * drawGroup a callback that draws the content into the group surface and then calls RenderAfter.
 * Subclasses change the group name, clip region and drawing by overriding the virtual hooks, which
 * by default return null or do nothing.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class ChartElement3<T0> : IView, IInterfaceQuery where T0 : IView
    {
        protected readonly T0 Owner;
        private IMatrix transform = null;
        private bool visibleState;
        private int zLevel;
        private int zIndex;

        /// <summary>
        /// A new element starts visible with z level and z index 0; a level of 0 is never added to
        /// the state's level list, because _render only registers levels above 0.
        /// </summary>
        public ChartElement3(T0 owner)
        {
            Owner = owner;
            _visible = true;
            _zLevel = 0;
            _zIndex = 0;
        }

        protected virtual string GetGroupName()
        {
            return null;
        }

        protected virtual IRegion GetClipRegion()
        {
            return null;
        }

        protected virtual void RenderContent(IRenderSurface surface, IRenderState state)
        {
        }

        protected virtual void RenderAfter(IRenderSurface surface, IRenderState state)
        {
        }

        public IMatrix _transform
        {
            get
            {
                return transform;
            }
            set
            {
                transform = value;
            }
        }

        public bool _visible
        {
            get
            {
                return visibleState;
            }
            set
            {
                visibleState = value;
            }
        }

        public int _zLevel
        {
            get
            {
                return zLevel;
            }
            set
            {
                zLevel = value;
            }
        }

        public int _zIndex
        {
            get
            {
                return zIndex;
            }
            set
            {
                zIndex = value;
            }
        }

        public IView _getOwnerView()
        {
            return (IView)Owner;
        }

        public virtual bool _isVisible()
        {
            return _visible;
        }

        public virtual void _render(IRenderSurface surface, IRenderState state)
        {
            // The context carries the state, the outer surface and this element, so the callback
            // given to drawGroup can reach all three when it runs later.
            ChartElement3<T0>.RenderContext context = new ChartElement3<T0>.RenderContext();
            context.Context = state;
            context.Canvas = surface;
            context.Element = this;
            // A hidden element does nothing here, not even register its z level.
            if (!_isVisible())
            {
                return ;
            }
            // The state's level list is kept free of duplicates: a level is pushed only when
            // indexOf reports -1. For example, two elements on level 2 add the value 2 only once.
            if (_zLevel > 0 && ArrayExtensions.indexOf<int>(context.Context._zLevels, _zLevel) == -1)
            {
                ArrayExtensions.Push<int>(context.Context._zLevels, new int[] { _zLevel });
            }
            // When the state is drawing a different level, the content is skipped but RenderAfter
            // still runs for this element.
            if (_zLevel != context.Context._currentZLevel)
            {
                RenderAfter(context.Canvas, context.Context);
                return ;
            }
            context.Canvas.drawGroup(GetGroupName(), GetClipRegion(), _transform, new RenderCallback(context.RenderAll));
        }

        public virtual PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
        {
            return null;
        }

        public virtual IInterfaceQuery queryInterface(string name)
        {
            return null;
        }

        private sealed class RenderContext
        {
            public ChartElement3<T0> Element;
            public IRenderState Context;
            public IRenderSurface Canvas;

            public RenderContext()
            {
            }

            /// <summary>
            /// Content is drawn on the surface that drawGroup passes in, while RenderAfter gets the
            /// outer surface captured in _render. RenderAfter always runs after the content.
            /// </summary>
            internal void RenderAll(IRenderSurface groupSurface)
            {
                Element.RenderContent(groupSurface, Context);
                Element.RenderAfter(Canvas, Context);
            }
        }
    }
}
