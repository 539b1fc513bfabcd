using System.Drawing;
using GrapeCity.ActiveReports.Chart.Core;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// A text docked to a side of the chart or of one of its areas.
	/// </summary>
	public sealed class Title : DrawCustomizableItem, IDockable
	{
		private string text = string.Empty;
		private DockType docking = DockType.None;
		private ChartArea dockArea;
		private bool visible = true;
		private Color foreColor = Color.Black;
		private BackdropItem backdrop = new BackdropItem();
		private Border border = new Border();

		/// <summary>The name new titles take, followed by a number.</summary>
		public const string Defaultname = "Title";

		public string Name { get; set; }

		public string Text
		{
			get { return text; }
			set { text = value; Changed(); }
		}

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

		public bool Visible
		{
			get { return visible; }
			set { visible = value; Changed(); }
		}

		public Color ForeColor
		{
			get { return foreColor; }
			set { foreColor = value; Changed(); }
		}

		public BackdropItem Backdrop
		{
			get { return backdrop; }
			set { backdrop = value; Changed(); }
		}

		public Border Border
		{
			get { return border; }
			set { border = value; Changed(); }
		}

		internal override object CreateEngineObject()
		{
			return new TitleElement();
		}

		internal override void UpdateEngineObject(object engineObject, int seqNum)
		{
			TitleElement element = (TitleElement)engineObject;
			element.Text = text;
			element.Visible = visible;
			element.ForeColor = foreColor;
		}
	}
}
