/*
 * Builds plot data for cartesian plot definitions and provides overlay views that attach to each
 * cartesian group of a plot. ViewFactoryBase chooses one of three creation hooks from the
 * definition's encodings and initializes the result. OverlayViewBase creates one
 * AnnotationGroupView per cartesian group view through a traversal of the plot view. It lays out,
 * renders and hit-tests its item list inside a save and restore of the surface transform.
 * OverlayElementBase links an overlay element to its owning overlay, to the group view it was
 * created for and to the overlay's cartesian plot view. ItemView is a holder for an optional lower
 * and upper Y value.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ViewFactoryBase : IPlotDataBuilder
	{
		public IPlotData _buildPlotData(IPlotDefinition2 definition, IDataSource dataSource)
		{
			// Returns null for non-cartesian definitions or a null data source; _initialize runs
			// only on a non-null result.
			if (definition is ICartesianPlotDefinition p)
			{
				if (dataSource != null)
				{
					// Because p is typed ICartesianPlotDefinition, this call binds to the
					// protected overload below, not back to this method.
					var dim = _buildPlotData(p, dataSource);
					if (dim is null == false)
					{
						dim._initialize();
					}
					return dim;
				}
			}

			return null;
		}

		protected IPlotData _buildPlotData(ICartesianPlotDefinition definition, IDataSource dataSource)
		{
			// Selection order matters: a category encoding wins first. Next, if every value
			// definition is an X-axis encoding, the marker hook is used; anything else goes to the
			// linear hook.
			var cartesianCategoryEncodingDefinition = definition._encodingsDefinition._getCartesianCategoryEncodingDefinition();
			var flag = (cartesianCategoryEncodingDefinition != null);
			if (flag)
			{
				return _buildCartesianCategoryData(definition, cartesianCategoryEncodingDefinition, dataSource);
			}

			var flag2 = ArrayExtensions.every<IValueEncoding>(definition._valueDefinitions(), a => a is IXAxisValueEncoding);
			if (flag2)
			{
				return CreateMarkerView(definition, dataSource);
			}

			return _buildLinearData(definition, dataSource);
		}

		#region Methods

		/// <summary>
		/// These hooks are virtual so subclasses can supply other plot data types. Here the marker
		/// and linear hooks both construct a CartesianSeriesBuilder2.
		/// </summary>
		protected virtual IPlotData _buildCartesianCategoryData(ICartesianPlotDefinition definition, ICategoryEncodingDefinition categoryEncodingDefinition, IDataSource dataSource)
		{
			return new CategoryPlot(dataSource, definition, categoryEncodingDefinition);
		}

		protected virtual IPlotData _buildLinearData(ICartesianPlotDefinition definition, IDataSource dataSource)
		{
			return new CartesianSeriesBuilder2(dataSource, definition);
		}

		protected virtual IPlotData CreateMarkerView(ICartesianPlotDefinition definition, IDataSource dataSource)
		{
			return new CartesianSeriesBuilder2(dataSource, definition);
		}

		#endregion
	}

	/// <summary>
	/// Both bounds are nullable, so either may be absent independently.
	/// </summary>
	internal class ItemView
	{
		private double? _lowerY;

		private double? _upperY;

		public ItemView(double? lowerY, double? upperY)
		{
			this.lowerY = lowerY;
			this.upperY = upperY;
		}

		public double? lowerY
		{
			get { return _lowerY; }
			set { _lowerY = value; }
		}

		public double? upperY
		{
			get { return _upperY; }
			set { _upperY = value; }
		}
	}

	/// <summary>
	/// Wraps one cartesian group view for an overlay. queryInterface returns null for any name, and
	/// parent is the owning overlay.
	/// </summary>
	internal class AnnotationGroupView : ChartElement3<IOverlayView>, GroupView, IView, IInterfaceQuery
	{
		#region Fields

		private readonly ICartesianGroupView _groupView;

		#endregion

		public AnnotationGroupView(IOverlayView overlayView, ICartesianGroupView groupView)
			: base(overlayView)
		{
			_groupView = groupView;
		}

		public void _layout(IRenderSurface renderSurface, IRectangle bounds, IRenderState state)
		{
			LayoutGroup(renderSurface, bounds, state);
		}

		protected void LayoutGroup(IRenderSurface renderSurface, IRectangle bounds, IRenderState state)
		{
		}

		#region Methods

		public ICartesianGroupView _getCartesianGroupView()
		{
			return _groupView;
		}

		#endregion

		public IElementView parent
		{
			get
			{
				return Owner;
			}
		}

		public ElementType ElementType
		{
			get
			{
				return (ElementType)ChartDataLoader.GetIntValue(33);
			}
		}

		public override IInterfaceQuery queryInterface(string name)
		{
			return null;
		}
	}

	internal abstract class OverlayElementBase<TView> : OverlayViewBase2<TView>, IChartElement, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
		where TView : IOverlayView
	{
		#region Fields

		/// <summary>
		/// Group view supplied at construction; _getCartesianGroupView delegates to it.
		/// </summary>
		protected readonly GroupView ChartHost;

		protected IView _parentView;

		#endregion

		public OverlayElementBase(TView overlayView, GroupView groupView)
			: base(overlayView)
		{
			ChartHost = groupView;
			// Captured once at construction, so _getParentView keeps returning this plot view even
			// if the overlay's plot view changes later. _isSwapedAxes, by contrast, asks the
			// overlay on each call.
			_parentView = overlayView._getCartesianPlotView();
		}

		#region Methods

		protected bool _isSwapedAxes()
		{
			TView overlayView = Owner;
			return overlayView._getCartesianPlotView()._isSwapedAxes();
		}

		public override IView _getParentView()
		{
			return _parentView;
		}

		public ICartesianGroupView _getCartesianGroupView()
		{
			return ChartHost._getCartesianGroupView();
		}

		public override IOverlayViewBase _getOverlayView()
		{
			return (IOverlayViewBase)Owner;
		}

		#endregion
	}

	internal abstract class OverlayViewBase<TPlotView, TDefinition> : OverlayItemBase<TPlotView, TDefinition>, IOverlayView, IOverlayViewBase, IPlotAdditionView, IView, IInterfaceQuery, IIdentifiable, IElementView, IChartBinding
		where TPlotView : ICartesianPlotView
		where TDefinition : IOverlayDefinition
	{
		#region Fields

		/// <summary>
		/// Layout, render and hit testing all iterate this list. _itemViews returns the live list,
		/// so items added through it take part in them.
		/// </summary>
		private readonly List<IChartElement> _itemViewList;

		/// <summary>
		/// Replaced with a new list each time _buildOverlayItemViews runs.
		/// </summary>
		private List<GroupView> _groupViews;

		#endregion

		public OverlayViewBase(TPlotView plotView, TDefinition definition)
			: base(plotView, definition)
		{
			_itemViewList = new List<IChartElement>();
			_groupViews = new List<GroupView>();
		}

		#region Methods

		public List<GroupView> _getGroupViews()
		{
			return _groupViews;
		}

		public List<IChartElement> _itemViews()
		{
			return _itemViewList;
		}

		public override void _buildOverlayItemViews()
		{
			_groupViews = CreateGroupViews();
		}

		/// <summary>
		/// Visits each cartesian group view of the plot view with a null state, appending one group
		/// view per visit in traversal order.
		/// </summary>
		protected List<GroupView> CreateGroupViews()
		{
			var groupViews = new List<GroupView>();
			_getCartesianPlotView()._traverseCartesianGroupView<IEventState>(new IViewVisitor<ICartesianGroupView, IEventState>((cartesianGroupView, eventState) =>
			{
				var groupView = CreateGroupView(cartesianGroupView);
				if (groupView != null)
				{
					ArrayExtensions.Push(groupViews, new GroupView[] { groupView });
				}
			}), null);
			return groupViews;
		}

		protected GroupView CreateGroupView(ICartesianGroupView cartesianGroupView)
		{
			return new AnnotationGroupView(this, cartesianGroupView);
		}

		/// <summary>
		/// Starts from the base default style and overrides only font size and text fill with
		/// resource values.
		/// </summary>
		protected override IStyle2 CreateDefaultStyle()
		{
			var firstStyle = base.CreateDefaultStyle();
			firstStyle.fontSize = TextResources.DecodeText("", 58724);
			firstStyle.textFill = TextResources.DecodeText("", 59723);
			return firstStyle;
		}

		/// <summary>
		/// Layout clears only text style, while rendering clears all style. Both then apply the
		/// default style before the items run, and both restore the transform afterwards.
		/// </summary>
		protected override void LayoutContent(IRenderSurface renderSurface, IRenderState state)
		{
			renderSurface.beginTransform();
			StyleBuilder._clearTextStyle(renderSurface);
			StyleBuilder._applyAllStyle(renderSurface, _getDefaultStyle());
			foreach (var itemView in _itemViews())
			{
				itemView._layout(renderSurface, state);
			}
			renderSurface.restoreTransform();
		}

		protected override void RenderContent(IRenderSurface renderSurface, IRenderState state)
		{
			renderSurface.beginTransform();
			StyleBuilder._clearAllStyle(renderSurface);
			StyleBuilder._applyAllStyle(renderSurface, _getDefaultStyle());
			foreach (var itemView in _itemViews())
			{
				itemView._render(renderSurface, state);
			}
			renderSurface.restoreTransform();
		}

		/// <summary>
		/// Only answers for its own z-level. Items are scanned from last to first, so the item
		/// drawn last, which sits on top, is tested first, and the first non-null hit is returned.
		/// </summary>
		public override PlotElementInfo _hitTest(IPoint point, int zLevel, IPredicate<PlotElementInfo> filter)
		{
			if (_zLevel != zLevel)
			{
				return null;
			}
			var itemViews = _itemViews();
			for (int i = itemViews.Count - 1; i >= 0; i--)
			{
				var hitTestResult = ArrayExtensions.Get<IChartElement>(itemViews, i)._hitTest(point, zLevel, filter);
				if (hitTestResult is null == false)
				{
					return hitTestResult;
				}
			}
			return null;
		}

		public ICartesianPlotView _getCartesianPlotView()
		{
			return (ICartesianPlotView)Owner;
		}

		#endregion
	}
}
