/*
 * Holds a chart legend's docking, placement, margin, visibility and grid settings; each setter
 * stores the value and calls Changed, which marks the legend and its parents dirty. For the engine
 * it creates a layout item with a vertical panel that holds one legend element at its near end.
 * Each update copies visibility and the area's custom border onto that item.
 */
using GrapeCity.ActiveReports.Chart.Core;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A legend docked to a side of the chart or of an area, or placed inside an area.
	/// </summary>
	public sealed class Legend : DrawCustomizableItem, IDockable
	{
		private DockType docking = DockType.Right;
		private ChartArea dockArea;
		private bool dockInsideArea;
		private Alignment alignment = Alignment.TopRight;
		private int marginX = 5;
		private int marginY = 5;
		private bool visible = true;
		/// <summary>
		/// A 0 by 0 grid, unlike GridLayout's own default of 1 by 1.
		/// </summary>
		private GridLayout gridLayout = new GridLayout(0, 0);

		/// <summary>
		/// LegendsCollection finds legends by this name; setting it does not call Changed.
		/// </summary>
		public string Name { get; set; }

		public DockType Docking
		{
			get { return docking; }
			set { docking = value; Changed(); }
		}

		public ChartArea DockArea
		{
			get { return dockArea; }
			set { dockArea = value; Changed(); }
		}

		public bool DockInsideArea
		{
			get { return dockInsideArea; }
			set { dockInsideArea = value; Changed(); }
		}

		public Alignment Alignment
		{
			get { return alignment; }
			set { alignment = value; Changed(); }
		}

		public int MarginX
		{
			get { return marginX; }
			set { marginX = value; Changed(); }
		}

		public int MarginY
		{
			get { return marginY; }
			set { marginY = value; Changed(); }
		}

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Changed(); }
		}

		public GridLayout GridLayout
		{
			get { return gridLayout; }
			set { gridLayout = value; Changed(); }
		}

		/// <summary>A layout item holding the legend's element.</summary>
		internal override object CreateEngineObject()
		{
			LayoutItem item = new LayoutItem();
			item.Layout = new LayoutPanel(LayoutPanel.Orientation.Vertical);
			item.Layout.Add(new LegendElement(), LayoutPanel.Alignment.Near);
			return item;
		}

		/// <summary>
		/// Casts to LayoutItem, so the object must come from CreateEngineObject.
		/// </summary>
		internal override void UpdateEngineObject(object engineObject, int seqNum)
		{
			((LayoutItem)engineObject).Visible = visible;
			((LayoutItem)engineObject).CustomBorder = AreaCustomBorder;
		}
	}
}
