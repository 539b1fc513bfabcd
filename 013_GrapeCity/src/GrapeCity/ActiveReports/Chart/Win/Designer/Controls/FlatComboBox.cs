using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.Controls
{
	/// <summary>A plain ComboBox as the designer's pages use it.</summary>
	internal class FlatComboBox : ComboBox
	{
	}
}
