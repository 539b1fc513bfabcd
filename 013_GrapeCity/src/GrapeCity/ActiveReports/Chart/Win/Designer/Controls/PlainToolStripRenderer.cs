using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.Controls
{
	/// <summary>Draws the designer's tool strips in the system's plain look.</summary>
	internal class PlainToolStripRenderer : ToolStripSystemRenderer
	{
	}
}
