using System;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns
{
	/// <summary>
	/// Drop-down of style templates for an object of ObjectType: one item per template added; choosing
	/// one raises StyleChanged with that template.
	/// </summary>
	internal class StylePickerToolBtn : ToolStripDropDown
	{
		public event StyleChangedHandler StyleChanged;

		public Type ObjectType { get; set; }

		public object ObjectValue { get; set; }

		/// <summary>Enables the templates that fit the shown object's type.</summary>
		public void OnObjectChanged()
		{
			foreach (ToolStripItem item in Items)
				item.Enabled = ObjectType != null && ObjectType.IsInstanceOfType(item.Tag);
		}

		protected override void OnItemClicked(ToolStripItemClickedEventArgs e)
		{
			base.OnItemClicked(e);
			StyleChanged?.Invoke(this, e.ClickedItem.Tag);
		}
	}
}
