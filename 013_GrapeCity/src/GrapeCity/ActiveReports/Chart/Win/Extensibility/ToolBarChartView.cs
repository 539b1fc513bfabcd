using System;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart.Win.Designer.Controls;

namespace GrapeCity.ActiveReports.Chart.Win.Extensibility
{
	/// <summary>
	/// Toolbar with one drop-down that holds the view point and projection control of an area;
	/// when the drop-down closes the edits are stored into the area.
	/// </summary>
	internal class ToolBarChartView : UserControl
	{
		private readonly ToolStrip toolStrip = new ToolStrip { Name = "toolStrip" };
		private readonly ToolStripDropDownButton viewButton = new ToolStripDropDownButton { Name = "viewButton" };
		private readonly ToolStripDropDown dropDown = new ToolStripDropDown();
		private readonly ViewPointProjectionCtl projectionCtl = new ViewPointProjectionCtl();
		private ChartArea area;

		public ToolBarChartView()
		{
			dropDown.Items.Add(new ToolStripControlHost(projectionCtl));
			dropDown.Closed += (sender, e) => StoreTo();
			viewButton.DropDown = dropDown;
			toolStrip.Renderer = new PlainToolStripRenderer();
			toolStrip.Items.Add(viewButton);
			Controls.Add(toolStrip);
		}

		/// <summary>The view editor of the toolbar's drop-down.</summary>
		internal ViewPointProjectionCtl ProjectionControl
		{
			get { return projectionCtl; }
		}

		internal void SetCanvasFactory(Func<System.Drawing.Graphics, GrapeCity.ActiveReports.Chart.Graphics.Canvas> canvasFactory)
		{
			projectionCtl.SetCanvasFactory(canvasFactory);
		}

		public void InitFrom(ChartArea area)
		{
			this.area = area;
			projectionCtl.InitFrom(area);
		}

		/// <summary>Writes the drop-down's view point and projection into the area.</summary>
		internal void StoreTo()
		{
			if (area != null)
				projectionCtl.StoreTo(area);
		}
	}
}
