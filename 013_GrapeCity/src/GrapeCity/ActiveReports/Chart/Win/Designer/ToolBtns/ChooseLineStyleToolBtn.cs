using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart.Graphics;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns
{
	/// <summary>Toolbar list of the line styles.</summary>
	internal class ChooseLineStyleToolBtn : ToolStripComboBox
	{
		public ChooseLineStyleToolBtn()
		{
			foreach (LineStyle style in Enum.GetValues(typeof(LineStyle)))
				Items.Add(style);
		}

		public LineStyle LineStyle
		{
			get { return SelectedItem is LineStyle style ? style : LineStyle.None; }
			set { SelectedItem = value; }
		}

		/// <summary>The dash style that draws the chosen line style (None draws solid).</summary>
		public DashStyle GdiDashStyle
		{
			get { return LineStyle == LineStyle.None ? DashStyle.Solid : (DashStyle)(LineStyle - 1); }
		}
	}
}
