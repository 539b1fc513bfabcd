/*
 * Holds a chart's whole configuration (titles, series, chart areas, legends, backdrop, border,
 * area grid and data source) and turns it into a tree of engine elements that a ChartEngine
 * renders onto a Canvas. Drawing goes through DrawContentInternal, which calls BuildRenderTree
 * only while the property holder is dirty. That build docks titles and legends around the chart,
 * places areas on a column-major grid in BuildLayout, and has PopulateArea merge series into
 * engine groups and legend marks. A refresh sequence number is passed to every GetEngineObject
 * call; RefreshData and changes to UIOptions or ColorPalette bump it. The data source setter
 * validates series bindings and rolls back on failure, and saved credentials can rebind a
 * DbCommand source to a rebuilt connection.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Data.Common;
using System.Drawing;
using System.Globalization;
using System.Xml;
using System.Collections;
using System.Collections.Generic;
using ActiveReports.Chart.Internal;
using GrapeCity.ActiveReports.Chart;
using GrapeCity.ActiveReports.Chart.Core;
using GrapeCity.ActiveReports.Chart.Graphics;
using GrapeCity.ActiveReports.Chart.Exchange;
using GrapeCity.ActiveReports.Chart.Globalization;

namespace GrapeCity.ActiveReports.Chart
{
	public sealed class SharpGraphCore : ISharpGraph, ISupportInitialize, IDisposable
	{
		/// <summary>
		/// Backing store for nearly every design property; ResetContent replaces it wholesale, and
		/// its IsDirty flag decides whether DrawContentInternal rebuilds the render tree.
		/// </summary>
		private SharpGraphPropertyHolder propBag;
		private ICustomBorderDrawer mChartCustomBorderDrawer;
		private ICustomBorderDrawer mAreaCustomBorderDrawer;
		/// <summary>
		/// Raw data source as assigned; both DataSource getters prefer the credential-rebuilt
		/// command from DataSourceShownSource and fall back to this.
		/// </summary>
		private object mDataSource;
		private Credentials mSavedCredentials;		// persist Database credentials for data source refresh

		/// <summary>
		/// Optional culture source; when it is null, GetCultureInfo answers with the thread's
		/// current culture.
		/// </summary>
		private Func<CultureInfo> cultureProvider;

		public CultureInfo GetCultureInfo()
		{
			return cultureProvider != null
				? cultureProvider()
				: CultureInfo.CurrentCulture;
		}

		[Browsable(false)]
		public void SetCultureProvider(Func<CultureInfo> provider)
		{
			cultureProvider = provider;
		}

		/// <summary>
		/// Engine owned by this instance; drawing always uses it, while TransferToCore can build
		/// the same render tree into a different engine.
		/// </summary>
		private readonly ChartEngine mCoreEngine = new ChartEngine();

		// We can't rely solely on Dirty flag, because same SharpGraph instance can be used with multiple cores.
		private int mRefreshSeqNum = 1;

		public SharpGraphCore()
		{
			// Runs before the dictionary below is created, so ResetContent must not touch
			// registeredComponents.
			ResetContent();
			registeredComponents = new Dictionary<object, string>();
		}

		/// <summary>
		/// For Internal use only
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public object DataSourceDirect
		{
			get
			{
				return DataSourceShownSource ?? mDataSource;
			}
			set
			{
				// Unlike the public DataSource setter, this does no validation and no RefreshData;
				// it only stores the value and drops saved credentials when the reference changes.
				if (mDataSource != value)
				{
					mDataSource = value;
					mSavedCredentials.Clear();
				}
			}
		}

		/// <summary>
		/// For Internal use only
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never), GraphXmlNonSerializable]
		public IDictionary<object, string> RegisteredComponents
		{
			get
			{
				return registeredComponents;
			}
		}

		private readonly IDictionary<object, string> registeredComponents;

		/// <summary>
		/// Only the managed branch does work: it empties the component registry and wipes the saved
		/// user name and password.
		/// </summary>
		public void Dispose(bool disposing)
		{ 
			if (disposing)
			{
				registeredComponents.Clear();
				mSavedCredentials.Clear();
			}
		}

		private bool mInternalDesignMode;

		public void ResetContent()
		{
			// The holder is replaced first so that every setter below writes into the fresh holder
			// rather than the old one.
			propBag = new SharpGraphPropertyHolder(this);	// This will reset all general properties
			propBag.Titles = new TitlesCollection();
			Backdrop = new BackdropItem();
			Border = new Border();
			propBag.Series = new SeriesCollection();
			propBag.ChartAreas = new ChartAreasCollection();
			propBag.Legends = new LegendsCollection();
			AutoRefresh = true;
			GridLayout = new GridLayout();
			// The UIOptions and ColorPalette setters compare against the new holder's value and
			// may bump mRefreshSeqNum here.
			UIOptions = UIOptions.None;
			DeviceMode = DeviceModes.None;
			ColorPalette = ColorPalette.Default;
		}

		/// <summary>
		/// For internal use only. Used by designer. RefreshData should not be called by client, but Invalidate is preferable.
		/// </summary>
		public void RefreshData()
		{
			// Bumping the sequence number before marking dirty means the next build asks every
			// item for engine objects under a new number.
			mRefreshSeqNum++;
			foreach (Series serie in Series)
				((Series)serie).ClearEngineObject(false);

			((IGraphItem)propBag).IsDirty = true;
		}

		public void DrawContent(Canvas canvas, Rectangle rectangle)
		{
			BorderInfo context = new CanvasRenderContext(canvas);
			// In black-and-white device mode a ColorFilter is installed as the color extender;
			// otherwise any previous extender is cleared.
			context.ColorExtender = (DeviceMode & DeviceModes.BlackWhite) != 0 ? new ColorFilter() : null;

			DrawContentInternal(context, rectangle, DrawParts.Chart);
		}

		private void DrawContentInternal(
			BorderInfo context, Rectangle rectangle, DrawParts drawItems)
		{
			// Size-dependent context values are refreshed on every draw, so a resized rectangle
			// takes effect even when the tree is not rebuilt.
			context.ResourceDirectory = new Bar(rectangle.Width, rectangle.Height, 100);
			context.ClientBounds = new Rectangle(0, 0, rectangle.Width, rectangle.Height);
			mCoreEngine.RenderingContext = context;
			try
			{
				// The tree is rebuilt only while the holder is dirty; the flag is cleared only
				// after a build that does not throw, so a failing build is retried on the next
				// draw.
				if (((IGraphItem)propBag).IsDirty)
				{
					BuildRenderTree(mCoreEngine);
					((IGraphItem)propBag).IsDirty = false;
				}
				mCoreEngine.RenderContent(rectangle, drawItems);
			}
			catch (Exception e)
			{
				// Any exception from building or rendering is drawn into the rectangle by the
				// engine instead of reaching the caller.
				mCoreEngine.DrawException(e, rectangle);
			}
		}

		/// <summary>
		/// For internal use only
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public GrapeCity.ActiveReports.Chart.Graphics.ImageMap SgDrawContent(
			Canvas canvas, Rectangle rectangle, DrawParts drawItems)
		{
			CanvasRenderContext context = new CanvasRenderContext(canvas);
			// A map is always returned, but it is attached to the context, and therefore filled,
			// only when DrawParts.ImageMap is requested; otherwise the caller gets an empty map.
			ImageMap imageMap = new ImageMap();
			if ((drawItems & DrawParts.ImageMap) != DrawParts.None)
				context.ImageMap = imageMap;

			context.ColorExtender = (DeviceMode & DeviceModes.BlackWhite) != 0 ? new ColorFilter() : null;
			DrawContentInternal(context, rectangle, drawItems);
			return imageMap;
		}

		/// <summary>
		/// Build order matters: chart-level titles and then legends are docked first, the area grid
		/// goes into the innermost docking item they leave, and inside legends are added once that
		/// item has a layout. Groups and legend marks are cleared before PopulateArea so that a
		/// rebuild does not add series twice.
		/// </summary>
		internal void BuildRenderTree(ChartEngine core)
		{
			RootElement presenter = core.GraphSemantics;

			BackdropElement backdrop = (BackdropElement)Backdrop.GetEngineObject(mRefreshSeqNum);
			presenter.Backdrop = backdrop;
			((LayoutItem)presenter).Border = Border.GetBorderBox(mRefreshSeqNum);
			if (ChartCustomBorderDrawer != null)
				presenter.CustomBorder = new BorderDrawerAdapter(ChartCustomBorderDrawer);

			LayoutItem docking = null;
			// Each call returns the item that later content should go into; with no chart-level
			// dockables it is presenter itself.
			ArrangeDockables(Titles, null, presenter, out docking);
			ArrangeDockables(Legends, null, docking, out docking);
			BuildLayout(docking);
			// A null chart area selects legends docked inside the chart as a whole rather than
			// inside one area.
			ArrangeLegends(null, docking);

			foreach (ChartArea area in ChartAreas)
				((AreaElement)area.GetEngineObject(mRefreshSeqNum)).Groups.Clear();
			foreach (Legend legend in Legends)
				((LegendElement)FindChildOfType(legend.GetEngineObject(mRefreshSeqNum) as LayoutItem, typeof(LegendElement))).Marks.Clear();
			foreach (ChartArea area in ChartAreas)
				PopulateArea(area);

			core.SceneChanged = true;
		}

		/// <summary>
		/// Pyramid, funnel, stock and candlestick types, in 2D and 3D forms where they exist, are
		/// treated alike: they mark areas as drawn with an inside legend and force the projection
		/// settings in BuildLayout.
		/// </summary>
		internal static bool IsFunnelLike(ChartType t)
		{
			switch (t)
			{
				case ChartType.Pyramid:
				case ChartType.Funnel:
				case ChartType.Pyramid3D:
				case ChartType.Funnel3D:
				case ChartType.Stock:
				case ChartType.Candlestick:
					return true;
				default:
					return false;
			}
		}

		internal void BuildLayout(LayoutItem root)
		{
			// Collects areas with at least one visible funnel-like series; the next loop drops any
			// area that also has a visible series of another type, so only purely funnel-like
			// areas remain.
			var chartsWithInsideLegends = new ArrayList();
			foreach (Series s in Series)
				if (s.Visible && s.ChartArea != null && IsFunnelLike(s.Type) && !chartsWithInsideLegends.Contains(s.ChartArea))
					chartsWithInsideLegends.Add(s.ChartArea);

			foreach (Series s in Series)
			{
				if (s.Visible && s.ChartArea != null && !IsFunnelLike(s.Type))
					if (chartsWithInsideLegends.Contains(s.ChartArea))
						chartsWithInsideLegends.Remove(s.ChartArea);
			}
			// With no chart areas, a centered message title is placed between two spacers in a
			// vertical panel.
			if (ChartAreas.Count == 0)
			{
				root.Layout = new LayoutPanel(LayoutPanel.Orientation.Vertical);
				TitleElement label = new TitleElement();
				label.Text = strings.ChartMessage379;
				label.Vertical = false;
				label.Visible = true;
				label.Alignment = GrapeCity.ActiveReports.Chart.Core.Objects.Alignment.Center;
				root.Layout.Add(new LayoutSpacer(), LayoutPanel.Alignment.Near);
				root.Layout.Add(label, LayoutPanel.Alignment.Near);
				root.Layout.Add(new LayoutSpacer(), LayoutPanel.Alignment.Near);
			}
			else
			{
				root.Layout = new LayoutPanel(LayoutPanel.Orientation.Horizontal);
				for (int c = 0; c < GridLayout.Columns; c++)
				{
					LayoutItem col = new LayoutSpacer();
					root.Layout.Add(col, LayoutPanel.Alignment.Near);
					col.Layout = new LayoutPanel(LayoutPanel.Orientation.Vertical);
					for (int r = 0; r < GridLayout.Rows; r++)
					{
						LayoutItem row = new LayoutSpacer();
						// Areas are placed column by column: with 2 columns and 2 rows, column 0
						// gets areas 0 and 1 and column 1 gets areas 2 and 3. Cells past the last
						// area stay empty spacers, and areas beyond Columns × Rows are not placed.
						var n = c * GridLayout.Rows + r;
						if (n < ChartAreas.Count)
						{
							ChartArea chartArea = ChartAreas[n];
							row.Layout = new LayoutPanel(LayoutPanel.Orientation.Vertical);
							var area = (LayoutItem)chartArea.GetEngineObject(mRefreshSeqNum);
							var areaCore = area as AreaElement;
							areaCore.DrawWithInsideLegend = chartsWithInsideLegends.Contains(chartArea);
							ChartType chartType;
							bool b = TryGetChartType(chartArea, out chartType);
							// ZeroBased is true only when every visible series in the area is
							// Doughnut or Doughnut3D; TryGetChartType reports false for mixed
							// types.
							areaCore.ZeroBased = b && (chartType == ChartType.Doughnut || chartType == ChartType.Doughnut3D);
							if (b && IsFunnelLike(chartType))
							{
								areaCore.ForceRightAnglProjection = areaCore.ZeroBased ? 0 : 1;
								// When the engine area's vertical rotation has the same sign as
								// the configured projection's, it is negated.
								if(Math.Sign(areaCore.VerticalRotation) == Math.Sign(chartArea.Projection.VerticalRotation))
									areaCore.VerticalRotation *= -1;
							}
							LayoutItem titledArea = new LayoutItem();
							LayoutItem root2 = null;
							ArrangeDockables(Titles, chartArea, titledArea, out root2);
							ArrangeDockables(Legends, chartArea, root2, out root2);
							// The area is added directly only when no titles or legends dock to it
							// and no legend docks inside it. Otherwise the innermost docking item
							// gets a vertical panel, which ArrangeLegends also needs for inside
							// legends.
							if (titledArea == root2 && !HasInsideLegend(chartArea))
							{
								row.Layout.Add(area, LayoutPanel.Alignment.Near);
							}
							else
							{
								root2.Layout = new LayoutPanel(LayoutPanel.Orientation.Vertical);
								root2.Layout.Add(area, LayoutPanel.Alignment.Near);
								row.Layout.Add(titledArea, LayoutPanel.Alignment.Near);
							}
							ArrangeLegends(chartArea, root2);
						}
						col.Layout.Add(row, LayoutPanel.Alignment.Near);
					}
				}
			}
		}

		/// <summary>
		/// Sets the legend's grid: an explicit column count wins over a row count, and with neither
		/// it defaults to 2 rows when stacked vertically or 2 columns otherwise. An inside-docked
		/// legend is returned unchanged; an outside one is wrapped with 50-unit spacers.
		/// </summary>
		internal ElementBase CreateLegendDock(Legend legend, LayoutItem area, bool stackedOnVertical)
		{
			var localLegendCore = FindChildOfType(area, typeof(LegendElement)) as LegendElement;
			localLegendCore.StackedOnVertical = stackedOnVertical;
			if (legend.GridLayout.Columns > 0)
			{
				localLegendCore.GridColumnCount = legend.GridLayout.Columns;
				localLegendCore.GridRowCount = 0;
			}
			else if (legend.GridLayout.Rows > 0)
			{
				localLegendCore.GridRowCount = legend.GridLayout.Rows;
				localLegendCore.GridColumnCount = 0;
			}
			else
			{
				if (localLegendCore.StackedOnVertical)
				{
					localLegendCore.GridRowCount = 2;
					localLegendCore.GridColumnCount = 0;
				}
				else
				{
					localLegendCore.GridColumnCount = 2;
					localLegendCore.GridRowCount = 0;
				}
			}

			if (legend.DockInsideArea)
				return area;

			var root = new LayoutItem();
			root.Layout = new LayoutPanel(stackedOnVertical ? LayoutPanel.Orientation.Horizontal : LayoutPanel.Orientation.Vertical);
			// The leading spacer is left out for TopLeft and TopRight and the trailing one for
			// BottomLeft and BottomRight, so the legend sits at the near or far end of its edge;
			// any other alignment gets both spacers.
			if (legend.Alignment != GrapeCity.ActiveReports.Chart.Alignment.TopRight && legend.Alignment != GrapeCity.ActiveReports.Chart.Alignment.TopLeft)
				root.Layout.Add(new LayoutSpacer(50), LayoutPanel.Alignment.Near);
			root.Layout.Add(area, LayoutPanel.Alignment.Near);
			if (legend.Alignment != GrapeCity.ActiveReports.Chart.Alignment.BottomRight && legend.Alignment != GrapeCity.ActiveReports.Chart.Alignment.BottomLeft)
				root.Layout.Add(new LayoutSpacer(50), LayoutPanel.Alignment.Near);
			// Visibility is applied to the wrapper, so a hidden legend also hides its spacers.
			root.Visible = legend.Visible;
			return root;
		}

		internal bool HasInsideLegend(ChartArea area)
		{
			foreach (Legend l in Legends)
				if (l.DockInsideArea && l.DockArea == area)
					return true;
			return false;
		}

		internal void ArrangeLegends(ChartArea chartArea, LayoutItem chartAreaRoot)
		{
			// Only legends docked inside the given area are placed, with a margin built from their
			// alignment and X/Y offsets. chartAreaRoot must already have a Layout whenever such a
			// legend exists.
			foreach (Legend l in Legends)
				if (l.DockInsideArea)
				{
					if (l.DockArea == chartArea)
					{
						ElementBase legendItem = (ElementBase)l.GetEngineObject(mRefreshSeqNum);
						IDockable dockable = l;
						legendItem = CreateLegendDock(l, legendItem as LayoutItem, dockable.Docking == DockType.None || dockable.Docking == DockType.Bottom);
						chartAreaRoot.Layout.Add(legendItem as LayoutItem, new LayoutMargin((GrapeCity.ActiveReports.Chart.Core.Objects.Alignment)l.Alignment, l.MarginX, l.MarginY));
					}
				}
		}

		/* Unite legends/title/etc that are in one docking zone */
		internal void ArrangeDockables(ICollection collection, ChartArea area, LayoutItem root, out LayoutItem parameter)
		{
			// Casting -1 to an orientation gives a value no real stacking equals, so the first
			// dockable always opens a new panel.
			int lastStacking = -1;
			LayoutPanel.Orientation boxplotOrientation = (LayoutPanel.Orientation)lastStacking;
			LayoutItem boxplot = root;
			// Clears any layout left from a previous build before dockables are added.
			boxplot.Layout = null;
			ArrayList list = new ArrayList();

			var map = new Hashtable();
			foreach (IDockable d in collection)
			{
				// Items docked to another area, and legends docked inside an area, are skipped;
				// ArrangeLegends handles the latter.
				if (d.DockArea != area || (d is Legend && (d as Legend).DockInsideArea))
					continue;

				// None and Bottom docking stack vertically; every other docking stacks
				// horizontally, and titles in a horizontal stack are drawn vertical.
				LayoutPanel.Orientation stacking = (d.Docking == DockType.None || d.Docking == DockType.Bottom) ? LayoutPanel.Orientation.Vertical : LayoutPanel.Orientation.Horizontal;
				ElementBase n = (ElementBase)(d as DrawCustomizableItem).GetEngineObject(mRefreshSeqNum);
				var titleCore = n as TitleElement;
				if (titleCore != null)
				{
					titleCore.Vertical = (stacking == LayoutPanel.Orientation.Horizontal);
				}
				else if (d is Legend)
				{
					n = CreateLegendDock(d as Legend, n as LayoutItem, stacking == LayoutPanel.Orientation.Vertical);
				}
				// When the stacking direction changes, the items collected so far are flushed
				// around a new middle item, which becomes the container for the next panel. Each
				// change of direction therefore nests one level deeper.
				if (boxplotOrientation != stacking)
				{
					if (boxplot.Layout != null)
					{
						var c = new LayoutItem();
						list.Add(c);
						map[c] = 1;
						AddOrderedItems(boxplot.Layout, list, map);
						list.Clear();
						map.Clear();
						boxplot = c;
					}
					boxplot.Layout = new LayoutPanel(stacking);
					boxplotOrientation = stacking;
				}
				list.Add(n);
				// None and Left docking goes before the middle content (pass 0) and all other
				// docking after it (pass 2). Example: a Left title and a Right legend share one
				// horizontal panel as title, content slot, legend.
				map[n] = (d.Docking == DockType.None || d.Docking == DockType.Left) ? 0 : 2;
			}
			if (boxplot.Layout != null)
			{
				var c = new LayoutItem();
				list.Add(c);
				map[c] = 1;
				AddOrderedItems(boxplot.Layout, list, map);
				list.Clear();
				map.Clear();
				// The last middle item is handed back as the place for the chart content; with no
				// matching dockables, root itself is returned with its layout cleared.
				root = c;
			}
			parameter = root;

		}

		internal void PopulateArea(ChartArea area)
		{
			AreaElement areaCore = (AreaElement)area.GetEngineObject(mRefreshSeqNum);

			var order = new Hashtable();
			ChartType chartType;
			// True when all visible series in the area share one type, or when there are none; t
			// is then that type.
			bool is3D = TryGetChartType(area, out chartType);

			var xAxisCore = areaCore.XAxisElement as AxisElement;
			if (xAxisCore != null)
				xAxisCore.AxisFormat = null;

			// Horizontal bar and Gantt areas flip the configured swap-axes setting via XOR, so
			// turning swap on for such an area cancels the flip.
			area.ApplySwapAxesDirection(area.SwapAxesDirection ^ IsHorizontalBar(area));
			for (int n = 0; n < Series.Count; n++)
			{
				Series s = Series[n];
				if (!s.Visible)
				{
					((IGraphItem)s).IsDirty = false;
					continue;
				}
				if (s.ChartArea != area)
					continue;

				ChartType t = s.Type;
				if (!is3D)
				{
					// When an area mixes series types, horizontal bar series are grouped as their
					// vertical bar counterparts.
					if (t == ChartType.HorizontalBar)
						t = ChartType.Bar2D;
					else if (t == ChartType.HorizontalBar3D)
						t = ChartType.Bar3D;
				}
				// Areas drawn with an inside legend give every series the same z of 0.5, so series
				// on the same axes and type merge into one group whatever their ZOrder.
				var z = areaCore.DrawWithInsideLegend ? 0.5f : s.ZOrder;
				var k = new SeriesKey(s.AxisX, s.AxisY, t, z);
				var gm = (SeriesElement)order[k];
				// Series with equal axes, type and z share one group, except that ClusteredBar
				// always gets a group of its own.
				if (gm == null || s.Type == ChartType.ClusteredBar)
				{
					gm = s.CreateGroupCore(this, mRefreshSeqNum, area.SeriesLine);
					gm.ZOrder = z;
					areaCore.Groups.Add(gm);
					order[k] = gm;
				}

				s.FillInGroup(gm);

				if (s.Annotations != null)
				{
					var an = s.Annotations.GetEngineObject(mRefreshSeqNum);
					if (an != null)
					{
						// The first annotation set found becomes the group's; later ones only have
						// copies of their plane points appended to it.
						if (gm.Annotation == null)
							gm.Annotation = an;
						else
							gm.Annotation.PlanePoints.AddRange(an.PlanePoints.GetCopy());
					}
				}

				var dataSeries = s.CreateDataSeriesCore(mRefreshSeqNum, n, gm);
				gm.DataSeries.Add(dataSeries);

				var xAxis = s.AxisX.GetEngineObject(mRefreshSeqNum) as AxisElement;
				// The area's X axis format was reset above, so the first series in the area with a
				// category format sets it.
				if (xAxis != null && xAxis.AxisFormat == null)
					xAxis.AxisFormat = dataSeries.CategoryAxisFormat;

				// Graphics combined with Text yields Both; otherwise the group keeps the larger of
				// the two enum values.
				if (gm.AntiAliasing == AntiAliasMode.Graphics && s.AntiAliasMode == AntiAliasMode.Text)
					gm.AntiAliasing = AntiAliasMode.Both;
				else if (s.AntiAliasMode > gm.AntiAliasing)
					gm.AntiAliasing = s.AntiAliasMode;
			}

			areaCore.Groups.RemoveNullGroups();

			for (int n = 0; n < areaCore.Groups.Count; n++)
			{
				SeriesElement gm = areaCore.Groups.GetAt(n);
				// A snapshot array is iterated so the group's entry list is not changed during the
				// loop.
				foreach (LegendEntry entry in gm.LegendEntries.ToArray())
				{
					var s = null as Series;
					bool bFound = false;
					for (int i = 0; i < Series.Count; i++)
					{
						s = Series[i];
						// The owning series is found by calling CreateDataSeriesCore again with
						// the same sequence number and comparing references, so a match exists
						// only when that call returns the object created in the first loop.
						var dataSeries = s.CreateDataSeriesCore(mRefreshSeqNum, i, gm);
						if (object.ReferenceEquals(entry, dataSeries))
						{
							bFound = true;
							break;
						}
					}
					if (bFound && s.Legend != null)
						((LegendElement)FindChildOfType(s.Legend.GetEngineObject(mRefreshSeqNum) as LayoutItem, typeof(LegendElement))).Marks.Add(entry);
				}
			}
		}

		/// <summary>
		/// Adds items in three passes, order 0 first, then 1, then 2, keeping list order within a
		/// pass. Items whose order is outside that range are never added.
		/// </summary>
		internal void AddOrderedItems(LayoutPanel panel, ArrayList items, Hashtable order)
		{
			for (int pass = 0; pass < 3; pass++)
			{
				foreach (LayoutItem item in items)
				{
					if ((int)order[item] == pass)
						panel.Add(item, LayoutPanel.Alignment.Near);
				}
			}
		}

		/// <summary>
		/// Matches the exact runtime type, not subclasses, and returns the first such element or
		/// null when the item has no layout.
		/// </summary>
		internal object FindChildOfType(LayoutItem item, Type type)
		{
			if (item.Layout == null)
				return null;
			foreach (object coll in item.Layout.Elements)
			{
				if (coll.GetType() == type)
					return coll;
			}
			return null;
		}

		private bool IsHorizontalBar(ChartArea area)
		{
			ChartType t;
			// False when the area mixes types or has no visible series, since the -1 sentinel
			// matches no case.
			if (TryGetChartType(area, out t))
				switch (t)
				{
					case ChartType.HorizontalBar:
					case ChartType.HorizontalBar3D:
					case ChartType.Gantt:
					case ChartType.Gantt3D:
						return true;
				}
			return false;
		}

		private bool TryGetChartType(ChartArea area, out ChartType t)
		{
			// -1 marks "no type seen yet"; with no visible series in the area the method still
			// returns true and leaves t at -1.
			t = (ChartType)(-1);
			for (int i = 0; i < Series.Count; i++)
			{
				Series s = Series[i];
				if (s.Visible && s.ChartArea == area)
				{
					if (t < 0)
						t = s.Type;
					else if (t != s.Type)
						return false;
				}
			}
			return true;
		}


		#region Design properties

		/// <summary>
		/// Use this property to show a <see cref="BackdropItem">BackdropItem</see> with the chart.
		/// The background of each <see cref="ChartArea"/>/Legend inside the chart gets transparent.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(typeof(BackdropItem), "(Default)")]
		public BackdropItem Backdrop
		{
			get { return propBag.Backdrop; }
			set { propBag.Backdrop = value; }
		}

		/// <summary>
		/// Use this property to show a <see cref="Border">Border</see> around the chart.
		/// </summary>
		[RefreshProperties(RefreshProperties.All)]
		[DefaultValue(typeof(Border), "(Default)")]
		public Border Border
		{
			get { return propBag.Border; }
			set { propBag.Border = value; }
		}
		/// <summary>
		/// The titles that are added to the chart. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public TitlesCollection Titles
		{
			get { return propBag.Titles; }
		}
		/// <summary>
		/// The series that are added to the chart. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SeriesCollection Series
		{
			get { return propBag.Series; }
		}
		/// <summary>
		/// Use this property to indicate the source of the chart data.
		/// </summary>
		[RefreshProperties(RefreshProperties.All), DefaultValue(null), TypeConverter(typeof(DataSourceConverter)), GraphXmlNonSerializable]
		public object DataSource
		{
			get { return DataSourceShownSource ?? mDataSource; }
			set
			{
				// Assigning the same reference does nothing, not even a refresh.
				if (mDataSource == value)
					return;

				// During BeginInit/EndInit the value is stored without validation, though
				// RefreshData still runs below.
				if (propBag.BeginningInit)
				{
					mDataSource = value;
				}
				else
				{
					BindingUtil.CheckDataSource(value);

					object oldDataSource = mDataSource;
					try
					{
						mDataSource = value;
						foreach (Series series in Series)
							series.CheckPropertiesValidity();
					}
					catch (ArgumentException e)
					{
						// On a binding error the previous source is restored before the exception
						// is rethrown, leaving the chart unchanged.
						mDataSource = oldDataSource;
						throw e;
					}

					foreach (Series series in Series)
					{
						if (series.Tooltip != null)
						{
							try
							{
								series.Tooltip.CheckPropertiesValidity();
							}
							catch (ArgumentException)
							{
								// A tooltip whose format no longer fits the new source gets a
								// fixed resource format instead of failing the assignment; marker
								// labels below are handled the same way.
								series.Tooltip.Format = ResourceStrings.GetString(13416);
							}
						}

						if (series.Marker != null && series.Marker.Label != null)
						{
							try
							{
								series.Marker.Label.CheckPropertiesValidity();
							}
							catch (ArgumentException)
							{
								series.Marker.Label.Format = ResourceStrings.GetString(13416);
							}
						}
					}
				}

				RefreshData();
				mSavedCredentials.Clear();
			}
		}

		/// <summary>
		/// For Internal use only
		/// </summary>
		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public void SaveCredentials(string username, string password)
		{
			// Saved credentials only take effect when the data source is a DbCommand and
			// SqlDbFactory is set; see DataSourceShownSource.
			mSavedCredentials = new Credentials(username, password);
		}

		/// <summary>
		/// A list of <see cref="Chart.ChartArea"/> items that are contained in the chart.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public ChartAreasCollection ChartAreas
		{
			get { return propBag.ChartAreas; }
		}
		/// <summary>
		/// Use this property to indicate row and column settings for laying out of multiple <see cref="ChartArea"/> objects.
		/// </summary>
		[DefaultValue(typeof(GridLayout), "1; 1")]
		public GridLayout GridLayout
		{
			get { return propBag.GridLayout; }
			set { propBag.GridLayout = value; }
		}
		/// <summary>
		/// The legend that are added to the chart. 
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public LegendsCollection Legends
		{
			get { return propBag.Legends; }
		}

		/// <summary>
		/// Use this property to indicate whether the chart should be automatically repainted when its properties change.
		/// </summary>
		[RefreshProperties(RefreshProperties.All), DefaultValue(true)]
		public bool AutoRefresh
		{
			get { return propBag.AutoRefresh; }
			set { propBag.AutoRefresh = value; }
		}
		/// <summary>
		/// Use this property to configure UIOptions of the <see cref="SharpGraph"/> control.
		/// </summary>
		[RefreshProperties(RefreshProperties.All), DefaultValue(UIOptions.None)]
		public UIOptions UIOptions
		{
			get { return propBag.UIOptions; }
			set
			{
				// A real change bumps the sequence number so the next build uses a new number for
				// engine objects.
				if (propBag.UIOptions != value)
					mRefreshSeqNum++;
				propBag.UIOptions = value;
			}
		}
		/// <summary>
		/// Use this property to configure the device mode of the <see cref="SharpGraph"/> control.
		/// </summary>
		[RefreshProperties(RefreshProperties.All), DefaultValue(DeviceModes.None)]
		public DeviceModes DeviceMode
		{
			get { return propBag.DeviceMode; }
			set { propBag.DeviceMode = value; }
		}
		/// <summary>
		/// Use this property to show custom border around the chart, used more likely for complex borders (with zig-zag shape, etc.)
		/// </summary>
		[Browsable (false), DefaultValue((ICustomBorderDrawer)null), GraphXmlNonSerializable]
		public ICustomBorderDrawer ChartCustomBorderDrawer
		{
			get { return mChartCustomBorderDrawer; }
			set
			{
				((IGraphItem)propBag).IsDirty = true;
				mChartCustomBorderDrawer = value;
			}
		}

		/// <summary>
		/// Use this property to show custom border around all <see cref="ChartArea"/>s/Legends, used more likely for complex borders (with zig-zag shape, etc.)
		/// </summary>
		[Browsable (false), DefaultValue((ICustomBorderDrawer)null), GraphXmlNonSerializable]
		public ICustomBorderDrawer AreaCustomBorderDrawer
		{
			get { return mAreaCustomBorderDrawer; }
			set
			{
				((IGraphItem)propBag).IsDirty = true;
				mAreaCustomBorderDrawer = value;
			}
		}

		/// <summary>
		/// This property (used for printing) returns a <see cref="ColorPalette">ColorPalette</see> enumeration value that represents the color palette being used.
		/// </summary>
		/// <value>One of the ColorPalette enumeration values.</value>
		[RefreshProperties(RefreshProperties.All), DefaultValue(typeof(ColorPalette), "Default"), TypeConverter(typeof(ColorPaletteTypeConverter))]
		public ColorPalette ColorPalette
		{
			get { return propBag.ColorPalette; }
			set
			{
				// A real change bumps the sequence number so the next build uses a new number for
				// engine objects.
				if (propBag.ColorPalette != value)
					mRefreshSeqNum++;
				propBag.ColorPalette = value;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether <see cref="SharpGraph.IsDesignMode"/>.
		/// </summary>
		[Browsable(false)]
		public bool IsDesignMode
		{
			get { return propBag.IsDesignMode; }
			set { propBag.IsDesignMode = value; }
		}

		#endregion

		#region Internal design properties

		public void WriteXml(XmlElement controlNode)
		{
			Persistence.ToXml(this, controlNode, true);
		}

		public void ReadXml(XmlElement controlNode)
		{
			Persistence.FromXml(this, controlNode);
		}

		public void QuickSave(BinaryWriter binWriter)
		{
			XmlDocument doc = new XmlDocument();
			// The root element's name comes from a resource string, and QuickLoad reads back the
			// document's first child as that element.
			var controlNode = doc.CreateElement(ResourceStrings.GetString(13408));
			doc.AppendChild(controlNode);
			Persistence.ToXml(this, controlNode, true);
			var ms = new MemoryStream();
			doc.Save(ms);
			// GetBuffer can return a longer array than the data written, so only Length bytes are
			// written after an Int32 length prefix.
			var buffer = ms.GetBuffer();
			Int32 size = (Int32)ms.Length;
			binWriter.Write(size);
			binWriter.Write(buffer, 0, size);
		}

		public void QuickLoad(BinaryReader binReader)
		{
			var doc = new XmlDocument();
			// With no resolver, loading does not fetch external entities or DTDs referenced by the
			// stored XML.
			doc.XmlResolver = null;
			int len = binReader.ReadInt32();
			var ms = new MemoryStream(binReader.ReadBytes(len));
			doc.Load(ms);
			var node = doc.FirstChild as XmlElement;
			Persistence.FromXml(this, node);
		}

		#endregion

		#region Invalid bindings removing

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ClearInvalidBindings()
		{
			// Remove bad binds
			foreach (Series series in Series)
			{
				try
				{
					// Reading the first X value is used as a probe; a series whose bindings throw
					// ArgumentException has them cleared.
					series.GetXvalue(this, 0);
				}
				catch (ArgumentException)
				{
					series.ClearBindings();
				}

				LabelInfo li = series.Tooltip;
				if (li != null)
				{
					try
					{
						series.Tooltip.CheckPropertiesValidity();
					}
					catch (ArgumentException)
					{
						// Unlike the DataSource setter, invalid tooltip and marker label formats
						// are replaced here with a different resource format.
						series.Tooltip.Format = ResourceStrings.GetString(13399);
					}
				}
                if (series.Marker != null && series.Marker.Label != null)
				{
					try
					{
						series.Marker.Label.CheckPropertiesValidity();
					}
					catch (ArgumentException)
					{
						series.Marker.Label.Format = ResourceStrings.GetString(13399);
					}
				}
			}
		}

		#endregion

		#region For internal use only members

		internal bool InternalDesignMode
		{
			get { return mInternalDesignMode; }
			set { mInternalDesignMode = value; }
		}

		public DbProviderFactory SqlDbFactory { get; set; }

		/// <summary>
		/// Returns a new DbCommand, built on each read, whose connection string is the original one
		/// with the saved user name and password written into it. Only the command text and this
		/// connection are carried over. It returns null when the source is not a DbCommand with a
		/// connection, no credentials are saved, or no factory is set.
		/// </summary>
		private object DataSourceShownSource
		{
			get
			{
				var src = mDataSource as DbCommand;
				if (src == null || src.Connection == null)
					return null;

				if (mSavedCredentials.IsEmpty || SqlDbFactory == null)
					return null;

				DbConnectionStringBuilder connStringBuilder = SqlDbFactory.CreateConnectionStringBuilder();
				connStringBuilder.ConnectionString = src.Connection.ConnectionString;
				connStringBuilder[ResourceStrings.GetString(13391)] = mSavedCredentials.UserName;
				connStringBuilder[ResourceStrings.GetString(13383)] = mSavedCredentials.Password;

				DbConnection conn2 = SqlDbFactory.CreateConnection();
				conn2.ConnectionString = connStringBuilder.ConnectionString;

				DbCommand cmd2 = SqlDbFactory.CreateCommand();
				cmd2.Connection = conn2;
				cmd2.CommandText = src.CommandText;

				return cmd2;
			}
		}

		public bool IsDirty
		{
			get
			{
				return ((IGraphItem)propBag).IsDirty;
			}
			set
			{
				((IGraphItem)propBag).IsDirty = value;
			}
		}

		[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
		public event EventHandler SetDirtyFired;

		public void SetDirty(bool resetEngine)
		{
			// Without resetEngine nothing happens; with it, subscribers to SetDirtyFired are
			// notified.
			if (resetEngine)
			{
				if (SetDirtyFired != null)
					SetDirtyFired(this, EventArgs.Empty);
			}
		}

		public void BeginInit()
		{
			propBag.BeginningInit = true;
		}

		public void EndInit()
		{
			// Marks the holder dirty so the first draw after initialization builds the render
			// tree.
			propBag.BeginningInit = false;
			((IGraphItem)propBag).IsDirty = true;
		}

		/// <summary>
		/// Re-points legends, titles, series, axes and wall ranges that refer to objects outside
		/// this chart's collections to same-named objects inside them. Lookups that find nothing
		/// leave null, and a series whose area is not found loses both axes.
		/// </summary>
		public void FixReferences()
		{
			foreach (Legend l in Legends)
			{
				if (l.DockArea != null && !ChartAreas.Contains(l.DockArea))
				{
					l.DockArea = ChartAreas[l.DockArea.Name];
				}
			}
			foreach (Title t in Titles)
			{
				if (t.DockArea != null && !ChartAreas.Contains(t.DockArea))
				{
					t.DockArea = ChartAreas[t.DockArea.Name];
				}
			}
			foreach (Series s in Series)
			{
				if (s.ChartArea != null && !ChartAreas.Contains(s.ChartArea))
				{
					AxisBase xa = s.AxisX;
					AxisBase ya = s.AxisY;
					s.ChartArea = ChartAreas[s.ChartArea.Name];
					if (s.ChartArea != null)
					{
						if (!s.ChartArea.Axes.Contains(xa))
							s.AxisX = s.ChartArea.Axes[xa.Name];
						if (!s.ChartArea.Axes.Contains(ya))
							s.AxisY = s.ChartArea.Axes[ya.Name];
					}
					else
						s.AxisY = s.AxisX = null;
				}
				if (s.Legend != null && !Legends.Contains(s.Legend))
				{
					s.Legend = Legends[s.Legend.Name];
				}
			}

			foreach (ChartArea area in ChartAreas)
			{
				foreach (WallRange wallRange in area.WallRanges)
				{
					AxisBase axis = wallRange.PrimaryAxis;
					if (wallRange.PrimaryAxis != null && !area.Axes.Contains(axis))
					{
						wallRange.PrimaryAxis = area.Axes[axis.Name];
					}
					// Runs backwards so that RemoveAt does not shift entries that have not been
					// visited yet.
					for (int n = wallRange.AdjacentAxes.Count; --n >= 0; )
					{
						axis = wallRange.AdjacentAxes[n];
						if (!area.Axes.Contains(axis))
						{
							if (area.Axes[axis.Name] != null)
								wallRange.AdjacentAxes[n] = area.Axes[axis.Name];
							else
								wallRange.AdjacentAxes.RemoveAt(n);
						}
					}
				}
			}
		}

		public void TransferToCore(object engine)
		{
			// Any argument that is not a ChartEngine, including null, builds into this instance's
			// own engine.
			BuildRenderTree(engine as ChartEngine ?? mCoreEngine);
		}

		public void Invalidate()
		{
			// Unlike SetDirty, this always notifies subscribers.
			if (SetDirtyFired != null)
				SetDirtyFired(this, EventArgs.Empty);
		}

		public void SetTooltipText(string tooltipText)
		{
		}

		internal ChartArea FirstChartArea()
		{
			return ChartAreas.Count > 0 ? ChartAreas[0] : null;
		}

		internal Legend FirstLegend()
		{
			return Legends.Count > 0 ? Legends[0] : null;
		}
		#endregion

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
		}

		#endregion

		#region Private Classes

		/// <summary>
		/// Grouping key for PopulateArea: axes compare by reference and z-orders compare by value,
		/// with two NaN z-orders treated as equal.
		/// </summary>
		private class SeriesKey
		{
			private AxisBase mXAxis;
			private AxisBase mYAxis;
			private ChartType mChartType;
			private float mZOrder;

			public SeriesKey(AxisBase xAxis, AxisBase yAxis, ChartType chartType, float zOrder)
			{
				mXAxis = xAxis;
				mYAxis = yAxis;
				mChartType = chartType;
				mZOrder = zOrder;
			}

			public override bool Equals(object obj)
			{
				var other = obj as SeriesKey;
				if (other == null)
					return base.Equals(obj);
				else
					return object.ReferenceEquals(mXAxis, other.mXAxis)
					&& object.ReferenceEquals(mYAxis, other.mYAxis)
					&& mChartType == other.mChartType
					&& (mZOrder == other.mZOrder || (float.IsNaN(mZOrder) && float.IsNaN(other.mZOrder)));
			}

			public override int GetHashCode()
			{
				// XOR of the parts; null axes are simply left out, which stays consistent with
				// Equals, where two null axes are reference-equal.
				int hash = mChartType.GetHashCode() ^ mZOrder.GetHashCode();
				if (mXAxis != null)
					hash ^= mXAxis.GetHashCode();
				if (mYAxis != null)
					hash ^= mYAxis.GetHashCode();
				return hash;
			}
		}

		public sealed class DataSourceConverter : TypeConverter
		{

			public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
			{
				if (sourceType == typeof(string))
					return true;
				return base.CanConvertFrom(context, sourceType);
			}

			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(string))
					return true;
				return base.CanConvertTo(context, destinationType);
			}



			/// <summary>
			/// An empty string, or one equal to a resource keyword ignoring case, yields null.
			/// Without the separator string the text names a container component; with it, the part
			/// before names a DataSet and the part after a table in it. Missing items raise
			/// ArgumentException.
			/// </summary>
			public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
			{
				if (value is string)
				{
					string st = (string)value;
					int len = st.Length;
					if (len == 0 || string.Compare(st, ResourceStrings.GetString(10926), true, culture) == 0)
						return null;
					int i = st.IndexOf(ResourceStrings.GetString(10914));
					if (i == -1)
					{
						string compName = st.Trim();
						// Needs a design-time context whose container holds the named component.
						IComponent dataSource = context.Container.Components[compName];
						if (dataSource == null)
							throw new ArgumentException(ResourceStrings.GetString(10912) + compName);
						BindingUtil.CheckDataSource(dataSource);
						return dataSource;
					}
					else
					{
						string compName = st.Substring(0, i - 1).Trim();
						string tName = st.Substring(i + 1).Trim();
						DataSet set = context.Container.Components[compName] as DataSet;
						if (set == null)
							throw new ArgumentException(ResourceStrings.GetString(10885) + compName);
						DataTable tab = set.Tables[tName];
						if (tab == null)
							throw new ArgumentException(ResourceStrings.GetString(10993) + tName);
						return tab;
					}
				}
				return base.ConvertFrom(context, culture, value);
			}
		
			public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{

				// The reverse of ConvertFrom: null gives a resource keyword, a DataTable gives its
				// DataSet's site name, a separator and the table name, a sited component gives its
				// site name, and anything else gives an empty string.
				if (destinationType == typeof(string))
				{
					if (value == null)
						return ResourceStrings.GetString(10964);
					if (value is DataTable)
					{
						DataTable table = (DataTable)value;
						return table.DataSet.Site.Name + ResourceStrings.GetString(10959) + table.TableName;
					}

					if (value is IComponent && ((IComponent)value).Site != null)
						return ((IComponent)value).Site.Name;

				   return "";
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}
		}

		/// <summary>
		/// Kept as a mutable struct field, so Clear changes mSavedCredentials in place; a default
		/// instance has null strings and counts as empty.
		/// </summary>
		private struct Credentials
		{
			public Credentials(string userName, string password)
				: this()
			{
				UserName = userName;
				Password = password;
			}

			public string UserName { get; private set; }

			public string Password { get; private set; }

			public bool IsEmpty
			{
				// Empty only when both user name and password are null or empty; a password alone
				// keeps the credentials active.
				get { return string.IsNullOrEmpty(UserName) && string.IsNullOrEmpty(Password); }
			}

			public void Clear()
			{
				UserName = string.Empty;
				Password = string.Empty;
			}
		}
		#endregion

		/// <summary>
		/// Interface for ChartDesigner
		/// </summary>
		public interface IChartDesigner : IDesigner, IDisposable
		{
			/// <summary>
			/// Perform preChanging operation
			/// </summary>
			void RaiseChanging();

			/// <summary>
			/// Perform PostChanged operation
			/// </summary>
			void RaiseChanged();
		}
	}
}
