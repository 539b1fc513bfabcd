using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer
{
	/// <summary>The designer window that hosts the item editors; they take it but call none of its members.</summary>
	internal class ChartDesignerForm : Form
	{
	}
}
