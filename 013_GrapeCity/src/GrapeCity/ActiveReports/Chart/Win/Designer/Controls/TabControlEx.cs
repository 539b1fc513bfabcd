using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.Controls
{
	/// <summary>A plain TabControl as the designer's pages use it.</summary>
	internal class TabControlEx : TabControl
	{
	}
}
