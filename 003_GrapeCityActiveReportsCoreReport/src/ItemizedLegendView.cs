/*
 * Builds and manages the itemized chart legend: a view that lists one entry per legend item.
 * CreateItemViews gathers the available itemized legends, from the source itself or from every
 * legend of a host. It turns each legend's items into views, sorts them with any sorting-policy
 * plugin, and pairs each view with an option entry by position. The views go into an
 * ItemizedLegendLayout that serves as the content view. Measuring caches the size, layout takes
 * the legend size from that content first, the overlay renders it, and hit-testing tries the
 * content before the base view.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ItemizedLegendView : LegendViewBase<IItemizedLegend>, ILegendBlock, ILegendInfo, IElementView, IChartBinding, IInterfaceQuery
    {
        /// <summary>
        /// Null until _measure runs; after that it holds the size from the most recent measure
        /// pass.
        /// </summary>
        private ISize _size = null;
        public ISize size
        {
            get
            {
                return this._size;
            }
            set
            {
                this._size = value;
            }
        }

        public ItemizedLegendView(IPlotView2 plotAreaView, IItemizedLegend legendModel) : base(plotAreaView, legendModel)
        {
        }

        protected double _zLevelDeltaOverride()
        {
            return 0.0;
        }

        /// <summary>
        /// Delegates the measuring to the base view and keeps only its Size, so the size property
        /// matches the last measurement.
        /// </summary>
        public override IMeasureInfo _measure(IRenderSurface graphics, ISize constraintSize)
        {
            var size = base._measure(graphics, constraintSize);
            this.size = size.Size;
            return size;
        }
        /// <summary>
        /// Rebuilt on every read from the content view's current item views. It relies on the
        /// content view being an ILegendItemizedContainer, which the ItemizedLegendLayout from
        /// CreateContentView is.
        /// </summary>
        public List<ILegendItemModel> items
        {
            get
            {
                return ArrayExtensions.asArray<ILegendItemModel>(this._defaultItemizedLegendContentView()._legendItemViews());
            }
        }

        /// <summary>
        /// The plot area's legend option takes precedence over the configuration option, and false
        /// is used when neither sets a value. For example, a plot area value of null with a
        /// configuration value of true returns true.
        /// </summary>
        public bool _wrapping()
        {
            bool? wrapping = this._getPlotAreaView()._getDefinition()._plotAreaOption.legend.wrapping;
            if(wrapping!=null)
            {
                return wrapping.Value;
            }
            wrapping = this._getPlotAreaView()._getDefinition()._getDvConfigOption().legend.wrapping;
            if(wrapping!=null)
            {
                return wrapping.Value;
            }
            return false;
        }

        /// <summary>
        /// True only when the title is non-null and non-empty.
        /// </summary>
        public bool _hasTittle()
        {
            if(this.title!=null)
            {
                return this.title.Length > 0;
            }
            return false;
        }

        /// <summary>
        /// The "as" cast yields null when the content view is not an itemized container.
        /// </summary>
        public ILegendItemizedContainer _defaultItemizedLegendContentView()
        {
            return this._contentView() as ILegendItemizedContainer;
        }

        protected override ILegendContainerView CreateContentView()
        {
            return new ItemizedLegendLayout(this, this.CreateItemViews());
        }

        /// <summary>
        /// Item views are built in three steps for each itemized legend: create one view per item,
        /// optionally reorder the views, then attach option entries by index. The views from every
        /// legend are appended in turn to one flat list.
        /// </summary>
        protected List<ILegendItemView> CreateItemViews()
        {
            List<IItemizedLegend> list = new List<IItemizedLegend>();
            // For a host, legends are skipped when they are not available or are not itemized. The
            // order of the remaining legends is kept.
            if(this.source is ILegendsHost)
            {
                foreach (var item in (this.source as ILegendsHost)._legends)
                {
                    if (item._getAvailable()==true)
                    {
                        if(item is IItemizedLegend)
                        {
                            ArrayExtensions.Push(list, item as IItemizedLegend);
                        }
                    }
                }
            }else
            {
                // A lone source legend contributes nothing when it is not available, which leaves
                // the result empty.
                if (this.source._getAvailable() == true)
                {
                    ArrayExtensions.Push(list, this.source);
                }
            }


            List<ILegendItemView> itemizedLegendItemViews = new List<ILegendItemView>();            
            foreach (var item in list)
            {
                List<ILegendItemView> legendItemViews = new List<ILegendItemView>();
                foreach (var _item in item._items())
                {
                    ArrayExtensions.Push(legendItemViews, this.CreateItemView(_item));
                }


                var plotAreaView = this._getPlotAreaView();
                var plugins = plotAreaView._getDefinition()._plotAreaOption.plugins;
                var pluginCollection = plotAreaView._getDefinition()._pluginCollection;
                // A sorter is chosen separately for each legend from the plot-area plugin options.
                // A null sorter keeps the views in the order their items were created.
                var sorter = LegendItemSortingPolicyPlugin._defaultBuildInLegendItemSortingPolicyBuilders().itemizedLegendSorter(item, plugins, pluginCollection);
                if(sorter!=null)
                {
                    legendItemViews = sorter.Sort(plotAreaView, legendItemViews, item._getOption());
                }

                // Options are matched to views by position after sorting, so option i applies to
                // the i-th sorted view and not to the i-th source item.
                var legendItemArray = item._getOption().items;
                for(int i=0;i<legendItemViews.Count;i++)
                {
                    var legendItemView = ArrayExtensions.Get(legendItemViews, i);
                    LegendItem itemOption = null;
                    // Views beyond the end of the option list get a null option. With 2 options
                    // and 3 views, the third view is initialised with null.
                    if(i<legendItemArray.Count)
                    {
                        itemOption = ArrayExtensions.Get(legendItemArray, i);
                    }
                    legendItemView._initWithOption(itemOption);

                    ArrayExtensions.Push(itemizedLegendItemViews, legendItemView);
                }                
            }

            return itemizedLegendItemViews;
        }

        /// <summary>
        /// Virtual factory so derived legends can supply their own item view type. The default
        /// wraps the item data in a LegendItemModel2 that is bound to this legend.
        /// </summary>
        protected virtual ILegendItemView CreateItemView(ILegendItemData legendItem)
        {
            return new LegendItemModel2(this, legendItem);
        }

        
        /// <summary>
        /// The inner content size is assigned before the base layout runs, so that value is already
        /// in place for this layout pass.
        /// </summary>
        protected override void LayoutChildren(IRenderSurface graphics, IRectangle rect, IRenderState state)
        {
            this.legendSize = this._defaultItemizedLegendContentView().calcInnerContentSize();
            base.LayoutChildren(graphics, rect, state);
        }

        /// <summary>
        /// The overlay consists only of the content view, which draws the legend items.
        /// </summary>
        protected override void RenderOverlay(IRenderSurface graphics, IRenderState state)
        {
            this._contentView()._render(graphics, state);
        }

        /// <summary>
        /// Returns null at once, without asking the base, when the z level differs. Inside the
        /// legend rectangle the content builder is tried first and then the content view. Whatever
        /// they miss, or any point outside the rectangle, is left to the base hit-test.
        /// </summary>
        public override PlotElementInfo _hitTest(IPoint location, int zLevel, IPredicate<PlotElementInfo> predicate)
        {
            if(this._zLevel != zLevel)
            {
                return null;
            }
            var rectangle = this._getRectangle();
            if(rectangle!=null)
            {
                if (rectangle.contains(location))
                {
                    var hitInfo = this.GetContentBuilder()._hitTest(location, zLevel, predicate);
                    if (hitInfo != null)
                    {
                        return hitInfo;
                    }
                    hitInfo = this._contentView()._hitTest(location, zLevel, predicate);
                    if (hitInfo != null)
                    {
                        return hitInfo;
                    }
                }
            }

            return base._hitTest(location, zLevel, predicate);
        }

        #region IInterfaceQuery
        /// <summary>
        /// Answers its own fixed URN with itself and defers every other URN to the base.
        /// </summary>
        public override IInterfaceQuery queryInterface(string uri)
        {
            if (uri == "urn:grapecity.com:dependencyobject:predefined-itemized-legend-view")
            {
                return this;
            }
            return base.queryInterface(uri);
        }
        #endregion
    }
}
