using System.ComponentModel;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.Toolbars
{
	/// <summary>A toolbar that edits the color of a backdrop: its button opens a color dialog.</summary>
	internal class ToolBarFillStyle : UserControl, IToolBarObject
	{
		private readonly Button buttonColor = new Button();
		private BackdropItem currentBackdrop;

		public ToolBarFillStyle()
		{
			buttonColor.Dock = DockStyle.Fill;
			buttonColor.Click += (s, e) => ChooseColor();
			Controls.Add(buttonColor);
			Enabled = false;
		}

		/// <summary>Whether style templates are offered; this toolbar has none.</summary>
		public bool IsStyleAvailable { get; set; }

		[Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public object DisplayedObject
		{
			get { return currentBackdrop; }
			set { AttachObject(value as BackdropItem); }
		}

		public void AttachObject(BackdropItem backdrop)
		{
			currentBackdrop = backdrop;
			Enabled = backdrop != null;
			if (backdrop != null)
				buttonColor.BackColor = backdrop.Color;
		}

		private void ChooseColor()
		{
			using (var dialog = new ColorDialog { Color = currentBackdrop.Color })
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					currentBackdrop.Color = dialog.Color;
					buttonColor.BackColor = dialog.Color;
				}
		}
	}
}
