/*
 * Wraps a coordinate-system view so that its plot area can be scrolled and drawn inside clipped
 * render groups. Layout lays out each registered plot view against the visible rectangle or, when
 * scrolling applies, an enlarged logical size. It also sorts the addition views each plot exposes
 * into a back list and a front list. Drawing then walks those lists and the plot views from back
 * to front, while hit testing walks the same sets from front to back after shifting the point by
 * the scroll offset. The scroll and reference render groups are kept so later scroll changes and
 * flush calls can move and redraw them; LayoutChildren must run before Draw or HitTestOffset,
 * since only it fills the addition lists.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	using GrapeCity.DataVisualization.Options;

	/// <summary>
	/// The wrapped coordinate-system view is reached through Owner. Plot views come in through
	/// _addPlotView, and nothing in this class removes them.
	/// </summary>
	internal class ScrollableCoordinateSystemView<TView> : ScrollableChartElement<TView>, IPlotListView, IScrollableView, IRectangleView, IView, IInterfaceQuery, ILayoutable, IDrawable, IReferenceGroupView where TView : ICoordinateSystemView
	{
		/// <summary>
		/// Fixed at construction; GetGroupName returns it, and it prefixes the reference group's
		/// name.
		/// </summary>
		private readonly string groupName;

		/// <summary>
		/// Refilled on every layout; these views are drawn last and hit-tested first.
		/// </summary>
		private readonly System.Collections.Generic.List<IPlotAdditionView> frontAdditionViews;

		/// <summary>
		/// Refilled on every layout; these views are drawn first and hit-tested last, just before
		/// the base.
		/// </summary>
		private readonly System.Collections.Generic.List<IPlotAdditionView> backAdditionViews;

		private readonly System.Collections.Generic.List<IPlotViewBase> plotViews;

		/// <summary>
		/// Starts empty and is handed out by queryInterface, so other code fills it. Its content is
		/// drawn by the reference group's callback, by flush, or straight onto the canvas in label
		/// mode when no reference group exists.
		/// </summary>
		protected readonly ElementCollection renderFlusher;

		/// <summary>
		/// Null until RenderScrollGroup runs, and stays null when the surface cannot create a
		/// group; ApplyScrollOffset then skips it.
		/// </summary>
		private IRenderLayer scrollGroup;

		/// <summary>
		/// Null until RenderReferenceGroup runs; Draw, flush and queryInterface all branch on
		/// whether it exists.
		/// </summary>
		private IRenderLayer referenceGroup;

		public ScrollableCoordinateSystemView(TView coordinateSystemView) : base(coordinateSystemView)
		{
			groupName = "provider_2";
			plotViews = new System.Collections.Generic.List<IPlotViewBase>();
			frontAdditionViews = new System.Collections.Generic.List<IPlotAdditionView>();
			backAdditionViews = new System.Collections.Generic.List<IPlotAdditionView>();
			renderFlusher = new ElementCollection(new IDrawable[0]);
		}

		public ICoordinateSystemView _getCoordinateSystemView()
		{
			return this.Owner;
		}

		public IPlotViewBase[] _getPlotViews()
		{
			return ArrayExtensions.toArray(this.plotViews);
		}

		public void _addPlotView(IPlotViewBase plotView)
		{
			ArrayExtensions.Push(this.plotViews, new IPlotViewBase[] { plotView });
		}

		/// <summary>
		/// Scrolling applies only when the base allows it and at least one view size differs from
		/// the value ChartDataLoader.GetDoubleValue(1) returns.
		/// </summary>
		public override bool _canScroll()
		{
			if (!base._canScroll())
			{
				return false;
			}
			TView coordinateSystemView = this.Owner;
			return coordinateSystemView._horizontalViewSize != ChartDataLoader.GetDoubleValue(1) || coordinateSystemView._verticalViewSize != ChartDataLoader.GetDoubleValue(1);
		}

		/// <summary>
		/// Divides the visible rectangle by the view sizes. For example, width 400 with horizontal
		/// view size 0.5 gives a logical width of 800. A zero view size gives an infinite
		/// dimension, since this is double division.
		/// </summary>
		public override ISize _getLogicSize()
		{
			TView coordinateSystemView = this.Owner;
			double horizontalViewSize = coordinateSystemView._horizontalViewSize;
			double verticalViewSize = coordinateSystemView._verticalViewSize;
			return new RegionSize(base._getRectangle().width / horizontalViewSize, base._getRectangle().height / verticalViewSize);
		}

		/// <summary>
		/// Copies the current scroll position onto each retained group and flushes it, so the move
		/// shows without re-rendering the content.
		/// </summary>
		protected override void ApplyScrollOffset()
		{
			base.ApplyScrollOffset();
			if (this.scrollGroup != null)
			{
				this.scrollGroup.offsetX = base._getScrollX();
				this.scrollGroup.offsetY = base._getScrollY();
				this.scrollGroup.flush();
			}
			if (this.referenceGroup != null)
			{
				this.referenceGroup.offsetX = base._getScrollX();
				this.referenceGroup.offsetY = base._getScrollY();
				this.referenceGroup.flush();
			}
		}

		/// <summary>
		/// In label mode, content is drawn through a scroll group and then a reference group, both
		/// clipped to the bounds and sized to the logical size; otherwise the base renders the
		/// group.
		/// </summary>
		protected override void RenderGroup(IRenderSurface contextIn, IRenderState styleParameters)
		{
			if (styleParameters._renderLabel)
			{
				ISize logicSize = this._getLogicSize();
				IRectangle scrollClipRectangle = this.GetBounds();
				this.RenderScrollGroup(contextIn, styleParameters, scrollClipRectangle, logicSize);
			}
			else
			{
				base.RenderGroup(contextIn, styleParameters);
			}
			if (styleParameters._renderLabel)
			{
				ISize referenceLogicSize = this._getLogicSize();
				IRectangle referenceClipRectangle = this.GetBounds();
				this.RenderReferenceGroup(contextIn, styleParameters, referenceClipRectangle, referenceLogicSize);
			}
		}

		/// <summary>
		/// After the base renders, label mode adds a reference group clipped to the plot area
		/// rectangle, with a logical size equal to that rectangle's size.
		/// </summary>
		protected override void RenderChildren(IRenderSurface contextIn, IRenderState styleParameters)
		{
			base.RenderChildren(contextIn, styleParameters);
			if (styleParameters._renderLabel)
			{
				TView coordinateSystemView = this.Owner;
				IRectangle scrollClipRectangle = coordinateSystemView._getLayoutView()._getPlotAreaView()._getRectangle();
				ISize size = scrollClipRectangle.Size;
				this.RenderReferenceGroup(contextIn, styleParameters, scrollClipRectangle, size);
			}
		}

		private void RenderScrollGroup(IRenderSurface context, IRenderState styleParameters, IRectangle scrollClipRectangle, ISize logicSize)
		{
			GroupRenderState renderState = new GroupRenderState();
			renderState.Owner = this;
			renderState.RenderOptions = styleParameters;
			// The surface receives the clip, the logical size, the current scroll position and a
			// callback that renders the content. The result is kept for ApplyScrollOffset.
			this.scrollGroup = context.createGroup("provider_1", null, base._transform, scrollClipRectangle, logicSize.width, logicSize.height, base._getScrollX(), base._getScrollY(), new RenderCallback(renderState.RenderBackground));
			// With no group from the surface, the content is drawn once through drawGroup, which
			// is given neither the clip rectangle nor the scroll position.
			if (this.scrollGroup == null)
			{
				context.drawGroup("provider_1", null, base._transform, new RenderCallback(renderState.RenderForeground));
			}
		}

		private void RenderReferenceGroup(IRenderSurface context, IRenderState styleParameters, IRectangle scrollClipRectangle, ISize logicSize)
		{
			ReferenceGroupState referenceState = new ReferenceGroupState();
			referenceState.Owner = this;
			referenceState.RenderOptions = styleParameters;
			// The callback draws renderFlusher into this group; the group is kept for flush and
			// for queryInterface.
			this.referenceGroup = context.createGroup(this.groupName + "provider_2", null, base._transform, scrollClipRectangle, logicSize.width, logicSize.height, base._getScrollX(), base._getScrollY(), new RenderCallback(referenceState.FlushReference));
		}

		protected override void LayoutChildren(IRenderSurface renderContextIn, IRectangle layoutSize, IRenderState styleParameters)
		{
			LayoutState layoutState = new LayoutState();
			layoutState.Owner = this;
			layoutState.Canvas = renderContextIn;
			layoutState.RenderOptions = styleParameters;
			// A negative width is clamped to 0 on a clone, so the caller's rectangle keeps its
			// width.
			if (layoutSize.width < 0.0)
			{
				layoutSize = layoutSize.clone();
				layoutSize.width = 0.0;
			}
			if (layoutSize.height < 0.0)
			{
				layoutSize.height = 0.0;
			}
			IRectangle plotLayoutSize = layoutSize;
			TView coordinateSystemView = this.Owner;
			// For a definition of type "area", plot views always lay out in the given rectangle.
			// Otherwise, when scrolling applies, they use a clone with the same origin and the
			// logical size. For example, 400x300 with view sizes 0.5 and 1 becomes 800x300.
			if (coordinateSystemView._getDefinition()._getType() != "area")
			{
				if (this._canScroll())
				{
					ISize logicSize = this._getLogicSize();
					plotLayoutSize = layoutSize.clone();
					plotLayoutSize.width = logicSize.width;
					plotLayoutSize.height = logicSize.height;
				}
			}
			// Cleared first so that repeated layouts don't accumulate the same addition views
			// twice.
			ArrayExtensions.setLength(this.frontAdditionViews, 0.0);
			ArrayExtensions.setLength(this.backAdditionViews, 0.0);
			System.Collections.Generic.List<IPlotViewBase>.Enumerator enumerator = this.plotViews.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					IPlotViewBase current = enumerator.Current;
					current._layout(layoutState.Canvas, plotLayoutSize, layoutState.RenderOptions);
					// The visitor delegate is created on the first plot view and reused for the
					// rest.
					IViewVisitor<IPlotAdditionView, IEventState> collector = layoutState.Collector;
					if (collector == null)
					{
						collector = new IViewVisitor<IPlotAdditionView, IEventState>(layoutState.CollectOverlayDisplay);
						layoutState.Collector = collector;
					}
					// The traversal runs after the plot's own layout, so each addition view is
					// sorted and laid out after its plot.
					current._traverseAdditionView<IEventState>(collector, null);
				}
			}
			finally
			{
				enumerator.Dispose();
			}
		}

		protected override string GetGroupName()
		{
			return this.groupName;
		}

		/// <summary>
		/// The base overlay is drawn first, then this view's full draw pass on top of it.
		/// </summary>
		protected override void DrawOverlay(IRenderSurface renderContextIn, IRectangle rectangle, IRenderState styleParameters)
		{
			base.DrawOverlay(renderContextIn, rectangle, styleParameters);
			this.Draw(renderContextIn, styleParameters);
		}

		/// <summary>
		/// Renders the views in list order, so later items paint over earlier ones.
		/// </summary>
		protected void RenderViews(System.Collections.Generic.List<IPlotAdditionView> charts, IRenderSurface context, IRenderState styleParameters)
		{
			using (System.Collections.Generic.List<IPlotAdditionView>.Enumerator enumerator = charts.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					IPlotAdditionView current = enumerator.Current;
					current._render(context, styleParameters);
				}
			}
		}

		/// <summary>
		/// Both branches draw the back views first and the front views last. Outside label mode,
		/// each plot's addition views of one display kind are rendered during traversal, then the
		/// plot itself, then the deferred kind on top, followed by adorners. In label mode the plot
		/// views themselves are not rendered, only their addition views.
		/// </summary>
		public void Draw(IRenderSurface contextIn, IRenderState styleProviderIn)
		{
			DrawState drawState = new DrawState();
			drawState.Canvas = contextIn;
			drawState.RenderOptions = styleProviderIn;
			if (!drawState.RenderOptions._renderLabel)
			{
				this.RenderViews(this.backAdditionViews, drawState.Canvas, drawState.RenderOptions);
				foreach (IPlotViewBase plotView in this.plotViews)
				{
					OverlayCollectState overlayState = new OverlayCollectState();
					overlayState.State = drawState;
					overlayState.Items = new System.Collections.Generic.List<IPlotAdditionView>();
					plotView._traverseAdditionView<IEventState>(new IViewVisitor<IPlotAdditionView, IEventState>(overlayState.CollectRenderedViews), null);
					plotView._render(overlayState.State.Canvas, overlayState.State.RenderOptions);
					this.RenderViews(overlayState.Items, overlayState.State.Canvas, overlayState.State.RenderOptions);
				}
				TView coordinateSystemView = this.Owner;
				// An API-selected style, when present, overrides the definition's adorners flag.
				bool show = coordinateSystemView._getDefinition()._getDvConfigOption().selectedStyle.adorners;
				if (drawState.RenderOptions.apiSelectedStyle != null)
				{
					show = drawState.RenderOptions.apiSelectedStyle.adorners;
				}
				if (show)
				{
					System.Collections.Generic.List<IPluginConfig> pluginConfigs = new System.Collections.Generic.List<IPluginConfig>();
					PluginCollection plugins = this._getCoordinateSystemView()._getLayoutView()._getDefinition()._pluginCollection;
					// The renderer is built from the default builders with an empty config list
					// and the layout definition's plugins; a null result means no adorners are
					// drawn.
					IAdornerRenderer adornerRenderer = AdornerRenderBuilders._defaultBuildInAdornerRenderBuilders()._adornerRender(TextResources.DecodeText("", 61009), pluginConfigs, plugins);
					if (adornerRenderer != null)
					{
						foreach (IPlotViewBase plotView in this.plotViews)
						{
							foreach (IAdornedView adornedView in plotView._getAdornerSelectingViews())
							{
								// Each adorned view draws between beginTransform and
								// restoreTransform, so transform changes made by the renderer
								// don't carry over to the next view.
								drawState.Canvas.beginTransform();
								adornerRenderer.render(drawState.Canvas, adornedView._getAdornerLocations());
								drawState.Canvas.restoreTransform();
							}
						}
					}
				}
				this.RenderViews(this.frontAdditionViews, drawState.Canvas, drawState.RenderOptions);
				return;
			}
			this.RenderViews(this.backAdditionViews, drawState.Canvas, drawState.RenderOptions);
			foreach (IPlotViewBase plotView in this.plotViews)
			{
				AdditionCollectState additionState = new AdditionCollectState();
				additionState.State = drawState;
				additionState.Items = new System.Collections.Generic.List<IPlotAdditionView>();
				plotView._traverseAdditionView<IEventState>(new IViewVisitor<IPlotAdditionView, IEventState>(additionState.CollectTraversedViews), null);
				this.RenderViews(additionState.Items, additionState.State.Canvas, additionState.State.RenderOptions);
			}
			this.RenderViews(this.frontAdditionViews, drawState.Canvas, drawState.RenderOptions);
			// When a reference group exists, its callback and flush draw this content instead.
			if (this.referenceGroup == null)
			{
				this.renderFlusher._flush(drawState.Canvas, drawState.RenderOptions);
			}
		}

		/// <summary>
		/// Always reports no containment; hit testing is done by _hitTest.
		/// </summary>
		public bool _contains(IPoint point)
		{
			return false;
		}

		public bool _cutOff()
		{
			return false;
		}

		/// <summary>
		/// One interface name yields renderFlusher. Another yields this object only when a
		/// reference group exists and a render surface can be obtained for the plot area's view,
		/// the same conditions under which flush does work. Every other name goes to the base.
		/// </summary>
		public override IInterfaceQuery queryInterface(string interfaceNameIn)
		{
			if (interfaceNameIn == "bkj")
			{
				return this.renderFlusher;
			}
			if (interfaceNameIn == "lFAFkfEo")
			{
				if (this.referenceGroup != null)
				{
					TView coordinateSystemView = this.Owner;
					if (ControlService._render(coordinateSystemView._getLayoutView()._getPlotAreaView().GetDvView()) != null)
					{
						return this;
					}
				}
				return null;
			}
			return base.queryInterface(interfaceNameIn);
		}

		public IRenderLayer referenceGroupElement
		{
			get
			{
				return this.referenceGroup;
			}
		}

		/// <summary>
		/// Redraws the reference group in place: it clears the group's children, marks it dirty,
		/// and applies its style. It then draws renderFlusher with fresh state inside a transform
		/// scope, closes the group and flushes it. It does nothing without a reference group or a
		/// surface.
		/// </summary>
		public void flush()
		{
			if (this.referenceGroup != null)
			{
				TView coordinateSystemView = this.Owner;
				IRenderSurface renderContextIn = ControlService._render(coordinateSystemView._getLayoutView()._getPlotAreaView().GetDvView());
				if (renderContextIn != null)
				{
					renderContextIn.startReferenceGroup(this.referenceGroup);
					// All children are removed first, so the flush replaces the group's content
					// rather than appending to it.
					ArrayExtensions.splice(this.referenceGroup.children, new int?(0), new int?(this.referenceGroup.children.Count), new IElement[0]);
					this.referenceGroup.dirty();
					StyleBuilder._applyAllStyle(renderContextIn, this.referenceGroup.styleContext);
					renderContextIn.beginTransform();
					ChartElementState renderState = new ChartElementState();
					this.renderFlusher._flush(renderContextIn, renderState);
					renderContextIn.restoreTransform();
					renderContextIn.endReferenceGroup();
					this.referenceGroup.flush();
				}
			}
		}

		/// <summary>
		/// A different z-level yields null. When scrolling doesn't apply, or the point lies inside
		/// the rectangle, the point is shifted into content coordinates. For example, scrollX 100
		/// and pt.X 50 give 150. A point outside the rectangle while scrollable goes to the base
		/// unshifted.
		/// </summary>
		public override PlotElementInfo _hitTest(IPoint pt, int zLevel, IPredicate<PlotElementInfo> hitStack)
		{
			if (this._zLevel != zLevel)
			{
				return null;
			}
			IRectangle rect = this._getRectangle();
			if (!this._canScroll() || (rect != null && rect.contains(pt)))
			{
				return this.HitTestOffset(new Point2D(this._getScrollX() + pt.X, this._getScrollY() + pt.Y), zLevel, hitStack);
			}
			return base._hitTest(pt, zLevel, hitStack);
		}

		/// <summary>
		/// The first non-null result wins, tested in this order: front addition views, one kind of
		/// overlay, the plot views, the other kind of overlay, back addition views, then the base.
		/// Each set is walked in reverse, so the item drawn last is hit first.
		/// </summary>
		protected override PlotElementInfo HitTestOffset(IPoint localPointIn, int zLevelIn, IPredicate<PlotElementInfo> hitStackIn)
		{
			foreach (IPlotAdditionView additionView in ArrayExtensions.reverse(ArrayExtensions.slice(this.frontAdditionViews)))
			{
				PlotElementInfo result = additionView._hitTest(localPointIn, zLevelIn, hitStackIn);
				if (result != null)
				{
					return result;
				}
			}
			foreach (IPlotViewBase plotView in ArrayExtensions.reverse(ArrayExtensions.slice(this.plotViews)))
			{
				foreach (IOverlayViewBase overlayView in ArrayExtensions.reverse(ArrayExtensions.slice(plotView._getOverlayViews())))
				{
					// Only overlays matching GetIntValue(3) are tested here. Draw's collectors
					// defer this same kind until after their plot, so it sits above the plot.
					if ((int)overlayView._getOverlayDisplay() != ChartDataLoader.GetIntValue(3))
					{
						continue;
					}
					PlotElementInfo result = overlayView._hitTest(localPointIn, zLevelIn, hitStackIn);
					if (result != null)
					{
						return result;
					}
				}
			}
			foreach (IPlotViewBase plotView in ArrayExtensions.reverse(ArrayExtensions.concat(this.plotViews)))
			{
				PlotElementInfo result2 = plotView._hitTest(localPointIn, zLevelIn, hitStackIn);
				if (result2 != null)
				{
					return result2;
				}
			}
			foreach (IPlotViewBase plotView in ArrayExtensions.reverse(ArrayExtensions.slice(this.plotViews)))
			{
				foreach (IOverlayViewBase overlayView3 in ArrayExtensions.reverse(ArrayExtensions.slice(plotView._getOverlayViews())))
				{
					// This kind matches what Draw's collectors render during traversal, before the
					// plot, so it is tested after the plot views.
					if ((int)overlayView3._getOverlayDisplay() == ChartDataLoader.GetIntValue(14))
					{
						PlotElementInfo result2 = overlayView3._hitTest(localPointIn, zLevelIn, hitStackIn);
						if (result2 != null)
						{
							return result2;
						}
					}
				}
			}
			foreach (IPlotAdditionView additionView in ArrayExtensions.reverse(ArrayExtensions.slice(this.backAdditionViews)))
			{
				PlotElementInfo result3 = additionView._hitTest(localPointIn, zLevelIn, hitStackIn);
				if (result3 != null)
				{
					return result3;
				}
			}
			return base.HitTestOffset(localPointIn, zLevelIn, hitStackIn);
		}

		/// <summary>
		/// Captures the owner and the render options so the surface can invoke the callbacks later;
		/// both callbacks call RenderContent2.
		/// </summary>
		private sealed class GroupRenderState
		{
			public ScrollableCoordinateSystemView<TView> Owner;

			public IRenderState RenderOptions;

			internal void RenderBackground(IRenderSurface context)
			{
				Owner.RenderContent2(context, RenderOptions);
			}

			internal void RenderForeground(IRenderSurface context)
			{
				Owner.RenderContent2(context, RenderOptions);
			}
		}

		/// <summary>
		/// Captures the owner and the options for the reference group callback, which draws the
		/// owner's renderFlusher.
		/// </summary>
		private sealed class ReferenceGroupState
		{
			public ScrollableCoordinateSystemView<TView> Owner;

			public IRenderState RenderOptions;

			internal void FlushReference(IRenderSurface context)
			{
				Owner.renderFlusher._flush(context, RenderOptions);
			}
		}

		/// <summary>
		/// Holds layout inputs for the collector callback; Collector caches the delegate across
		/// plot views.
		/// </summary>
		private sealed class LayoutState
		{
			public ScrollableCoordinateSystemView<TView> Owner;

			public IRenderSurface Canvas;

			public IRenderState RenderOptions;

			public IViewVisitor<IPlotAdditionView, IEventState> Collector;

			/// <summary>
			/// A display equal to GetIntValue(1) goes to the back list and 0 goes to the front
			/// list. Any other value joins neither list, but every view passed in is still laid
			/// out.
			/// </summary>
			internal void CollectOverlayDisplay(IPlotAdditionView chart, IEventState query)
			{
				OverlayDisplay display = chart._getOverlayDisplay();
				if ((int)display == ChartDataLoader.GetIntValue(1))
				{
					ArrayExtensions.Push(Owner.backAdditionViews, new IPlotAdditionView[] { chart });
				}
				else if ((int)display == 0)
				{
					ArrayExtensions.Push(Owner.frontAdditionViews, new IPlotAdditionView[] { chart });
				}
				chart._layout(Canvas, RenderOptions);
			}
		}

		/// <summary>
		/// Canvas and options shared by one Draw call and its collectors.
		/// </summary>
		private sealed class DrawState
		{
			public IRenderSurface Canvas;

			public IRenderState RenderOptions;
		}

		private sealed class OverlayCollectState
		{
			public System.Collections.Generic.List<IPlotAdditionView> Items;

			public DrawState State;

			/// <summary>
			/// Views matching GetIntValue(3) are kept in Items for rendering after the plot. Views
			/// matching GetIntValue(14) render at once, and other kinds are skipped.
			/// </summary>
			internal void CollectRenderedViews(IPlotAdditionView chart, IEventState query)
			{
				OverlayDisplay display = chart._getOverlayDisplay();
				if ((int)display == ChartDataLoader.GetIntValue(3))
				{
					ArrayExtensions.Push(Items, new IPlotAdditionView[] { chart });
					return;
				}
				if ((int)display == ChartDataLoader.GetIntValue(14))
				{
					chart._render(State.Canvas, State.RenderOptions);
				}
			}
		}

		private sealed class AdditionCollectState
		{
			public System.Collections.Generic.List<IPlotAdditionView> Items;

			public DrawState State;

			/// <summary>
			/// Same split as CollectRenderedViews; used in label mode, where the plot itself isn't
			/// rendered between the two kinds.
			/// </summary>
			internal void CollectTraversedViews(IPlotAdditionView chart, IEventState query)
			{
				OverlayDisplay display = chart._getOverlayDisplay();
				if ((int)display == ChartDataLoader.GetIntValue(3))
				{
					ArrayExtensions.Push(Items, new IPlotAdditionView[] { chart });
					return;
				}
				if ((int)display == ChartDataLoader.GetIntValue(14))
				{
					chart._render(State.Canvas, State.RenderOptions);
				}
			}
		}
	}
}
