using System;
using System.Windows.Forms;
using GrapeCity.ActiveReports.Chart.Styling;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns
{
	/// <summary>
	/// Drop-down of the style templates (StyleManager) for an object of ObjectType; choosing one
	/// raises StyleChanged with that template.
	/// </summary>
	internal class StylePickerToolBtn : ToolStripDropDown
	{
		public event StyleChangedHandler StyleChanged;

		public Type ObjectType { get; set; }

		public object ObjectValue { get; set; }

		/// <summary>Lists the templates the style manager holds for the shown object's type.</summary>
		public void OnObjectChanged()
		{
			Items.Clear();
			if (ObjectType == null)
				return;
			foreach (string name in StyleManager.GetNames(ObjectType.Name))
			{
				object template = StyleManager.GetValue(ObjectType, name);
				if (template != null)
					Items.Add(new ToolStripMenuItem(name, null, (sender, e) => StyleChanged?.Invoke(this, template)) { Name = name });
			}
		}
	}
}
