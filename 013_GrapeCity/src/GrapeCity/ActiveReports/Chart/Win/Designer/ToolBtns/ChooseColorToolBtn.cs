using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns
{
	/// <summary>Drop-down that holds the chosen color.</summary>
	internal class ChooseColorToolBtn : ToolStripDropDown
	{
		public Color Color { get; set; }
	}
}
