using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns
{
	/// <summary>Toolbar list of line weights in pixels, 1 to 10.</summary>
	internal class ChooseLineWeightToolBtn : ToolStripComboBox
	{
		public ChooseLineWeightToolBtn()
		{
			for (int weight = 1; weight <= 10; weight++)
				Items.Add(weight);
		}

		public int Weight
		{
			get { return SelectedItem is int weight ? weight : 0; }
			set { SelectedItem = value; }
		}

		/// <summary>The dash style the weights are shown in.</summary>
		public DashStyle GdiDashStyle { get; set; }
	}
}
