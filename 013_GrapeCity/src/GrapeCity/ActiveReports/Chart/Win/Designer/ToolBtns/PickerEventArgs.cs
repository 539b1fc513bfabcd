using System;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns
{
	/// <summary>Tells that a picker's value was chosen.</summary>
	internal class PickerEventArgs : EventArgs
	{
	}
}
